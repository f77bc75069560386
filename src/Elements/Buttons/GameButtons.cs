using System.Windows.Controls;

namespace EvtaVel.Elements.Buttons
{
    /// <summary>
    /// The game buttons under the pages; MainWindow sets their Content, IsEnabled and Visibility.
    /// </summary>
    public class GameButtonPlay : Button
    {
    }

    public class GameButtonUpdate : Button
    {
    }

    public class GameButtonInstall : Button
    {
    }

    public class GameButtonMore : Button
    {
    }
}
