/*
 * Shows a realm as a status dot and a name. The constructor only stores the values, and the Loaded
 * handler copies them onto the dot and the text block.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvtaVel.Modules.Realms
{
    public partial class Realm_Status_Row_Small : UserControl
    {
        private int pRealmId;
        private string pRealmName;
        private bool pOnline;

        public Realm_Status_Row_Small(int realm_id, string name, bool online)
        {
            InitializeComponent();

            this.pRealmId = realm_id;
            this.pRealmName = name;
            this.pOnline = online;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Online gives a lime dot and offline a red one; the fields are set only in the
            // constructor, so these are the values shown.
            if (pOnline)
                statusHolder.Fill = System.Windows.Media.Brushes.Lime;
            else
                statusHolder.Fill = System.Windows.Media.Brushes.Red;

            nameHolder.Text = pRealmName;
        }
    }
}
