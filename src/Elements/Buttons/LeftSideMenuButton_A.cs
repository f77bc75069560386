using System.Windows.Controls;

namespace EvtaVel.Elements.Buttons
{
    /// <summary>
    /// A left menu entry: a Button showing DisplayText.
    /// </summary>
    public class LeftSideMenuButton_A : Button
    {
        public string DisplayText
        {
            get { return Content as string; }
            set { Content = value; }
        }
    }
}
