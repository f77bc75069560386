using System.Windows;
using System.Windows.Controls;

namespace EvtaVel.Modules.Account_Info
{
    /// <summary>
    /// Interaction logic for Account_Info_Teleport_Destination_Dropdown_Row.xaml
    /// </summary>
    public partial class Account_Info_Teleport_Destination_Dropdown_Row : ComboBoxItem
    {
        // Public
        public int pTeleportID;
        /// <summary>
        /// These fields are read only when the row loads, so changing them afterwards does not
        /// update what the row shows.
        /// </summary>
        public int pDPprice;
        /// <summary>
        /// A price of zero or below hides that cost panel, though its text is still set.
        /// </summary>
        public int pVPprice;
        public string pName;
        // Constructor
        public Account_Info_Teleport_Destination_Dropdown_Row(int teleport_id, int dp_price, int vp_price, string name)
        {
            InitializeComponent();
            this.pTeleportID = teleport_id;
            this.pDPprice = dp_price;
            this.pVPprice = vp_price;
            this.pName = name;
        }
        // When dropdown row is loaded
        private void ComboBoxItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the DP price for this dropdown row if it is greater than 0
            this.spDPCost.Visibility = this.pDPprice > 0 ? Visibility.Visible : Visibility.Collapsed;
            // Shows the VP price for this dropdown row if it is greater than 0
            this.spVPCost.Visibility = this.pVPprice > 0 ? Visibility.Visible : Visibility.Collapsed;
            // Updates DP cost text
            this.dpCost.Text = this.pDPprice.ToString();
            // Updates VP cost text
            this.vpCost.Text = this.pVPprice.ToString();
            // Updates title text
            this.titleHolder.Text = this.pName;
        }
    }
}
