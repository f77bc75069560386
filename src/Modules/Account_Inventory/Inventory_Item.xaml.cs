/*
 * Shows one inventory reward as a clickable tile and, on click, opens a detail dialog over the
 * main window. The constructor keeps the seven reward values; Loaded shows the picture and title,
 * and Button_Click hands all seven to Inventory_Item_Dialog. When that dialog reports a
 * confirmation change and marks the item as used, the main window's inventory page is loaded again
 * so the list reflects the change.
 */
using EvtaVel.Library;
using System;
using System.Windows;
using System.Windows.Controls;

namespace EvtaVel.Modules.Account_Inventory
{
    public partial class Inventory_Item : Border
    {
        private int pRewardId;
        private string pPictureUrl;
        private string pAcquiredOn;
        private string pTitle;
        private string pDescription;
        private bool pRequiredPlayer;
        private bool pRequiredInput;

        public Inventory_Item(int reward_id, string picture_url, string acquired_on, string title, string description, bool required_player, bool required_input)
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
            Extensions.SetImageBrushSource(this.pictureHolder, this.pPictureUrl, UriKind.Absolute);
            this.titleHolder.Text = this.pTitle;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // If the application's main window is not a MainWindow, the cast gives null and the
            // click does nothing.
            Window window = Application.Current.MainWindow;
            MainWindow? mainWindow = window as MainWindow;

            if(mainWindow != null)
            {
                Dialogs.Inventory_Item_Dialog iid = new Dialogs.Inventory_Item_Dialog(pRewardId, pPictureUrl, pAcquiredOn, pTitle, pDescription, pRequiredPlayer, pRequiredInput);
                iid.ClipToBounds = true;
                // The dialog is placed as a child of mainGrid with a large z-index so it is drawn
                // above the other children of that grid.
                Panel.SetZIndex(iid, 10000);
                // The handler runs on every confirmation change but reloads the inventory only
                // when IsUsed is true; otherwise the list is left as it is.
                iid.OnConfirmationChanged += (os, be) =>
                {
                    //Refresh only if the item is used.
                    if(iid.IsUsed)
                    {
                        mainWindow.pageAccountInventory.Load();
                    }
                };
                mainWindow.mainGrid.Children.Add(iid);
            }
        }
    }
}
