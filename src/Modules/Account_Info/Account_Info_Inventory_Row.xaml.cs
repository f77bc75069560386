/*
 * Shows one inventory reward as a row with its picture and title. The constructor keeps all seven
 * reward values, while the Loaded handler reads just the picture address and the title.
 */
using EvtaVel.Library;
using System;
using System.Windows;
using System.Windows.Controls;

namespace EvtaVel.Modules.Account_Info
{
    public partial class Account_Info_Inventory_Row : UserControl
    {
        private int pRewardId;
        private string pPictureUrl;
        private string pAcquiredOn;
        private string pTitle;
        private string pDescription;
        private bool pRequiredPlayer;
        private bool pRequiredInput;

        public Account_Info_Inventory_Row(int reward_id, string picture_url, string acquired_on, string title, string description, bool required_player, bool required_input)
        {
            InitializeComponent();
            this.pRewardId = reward_id;
            this.pPictureUrl = picture_url;
            this.pAcquiredOn = acquired_on;
            this.pTitle = title;
            this.pDescription = description;
            this.pRequiredPlayer = required_player;
            this.pRequiredInput = required_input;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The picture value is passed as an absolute URI, unlike the relative icon paths of
            // the character rows, so it has to be a full address.
            Extensions.SetImageBrushSource(this.pictureHolder, this.pPictureUrl, UriKind.Absolute);
            this.titleHolder.Text = this.pTitle;
        }
    }
}
