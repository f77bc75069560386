using System.Windows.Controls;

namespace EvtaVel.Elements.Buttons
{
    /// <summary>
    /// The game buttons under the pages; MainWindow sets the Content of Play, Update and Install and their IsEnabled and Visibility.
    /// The options button shows ☰ (MainWindow.xaml).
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
