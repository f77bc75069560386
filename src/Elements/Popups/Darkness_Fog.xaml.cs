using EvtaVel.Library;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvtaVel.Elements.Popups
{
    /// <summary>
    /// The dark layer behind the game options popup.
    /// </summary>
    public partial class Darkness_Fog : Border
    {
        public Darkness_Fog()
        {
            InitializeComponent();
        }

        public void Toggle()
        {
            if (Visibility == Visibility.Visible)
            {
                Animations.FadeOut(this, 300);
                return;
            }
            Animations.FadeIn(this, 300);
        }

        /// <summary>
        /// The fog covers the button that opened the popup, so a click on it closes the popup.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (Application.Current.MainWindow as MainWindow)?.TogglePopupGameMoreOptions(true);
        }
    }
}
