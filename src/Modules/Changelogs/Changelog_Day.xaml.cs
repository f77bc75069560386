/*
 * Shows a date heading in the changelog: the constructor keeps the date string and the Loaded
 * handler writes it into dateHolder unchanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvtaVel.Modules.Changelogs
{ 
    public partial class Changelog_Day : UserControl
    {
        private string pDate;

        public Changelog_Day(string date)
        {
            InitializeComponent();
            this.pDate = date;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.dateHolder.Text = this.pDate;
        }
    }
}
