/*
 * Builds the account page from the session values in Vars and three API requests. Load translates
 * the labels, fills the account fields, then starts the character, unstuck destination and reward
 * requests. These are not awaited, and each fills its list when its answer arrives on the UI
 * thread. Unload fades the page out and empties the lists, so the next Load starts fresh. A reward
 * click swaps this page for the Inventory page. The unstuck button asks for confirmation before
 * sending a request, and the answer updates the main window's point counters.
 */
using EvtaVel.Dialogs;
using EvtaVel.Library;
using EvtaVel.Modules.Account_Info;
using EvtaVel.Modules.Account_Inventory;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System.Globalization;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Account_Info.xaml
    /// </summary>
    public partial class Account_Info : UserControl
    {
        /// <summary>
        /// Created anew by TranslateWpfFields on each Load; the account fields and
        /// unstuckButton_Click read it, so they need Load to have run first.
        /// </summary>
        TranslatorMgr _translator;

        public Account_Info()
        {
            InitializeComponent();
        }

        // Load Method
        public void Load()
        {
            // Fade In
            Animations.FadeIn(this, 300);

            // Must run before the fields below, since the text shown for an empty last login comes
            // from the translator it creates.
            TranslateWpfFields();

            // Account values, set by MainWindow.LoadAccountInfo
            usernameHolder.Text = Vars.AccountName;
            lastLoginHolder.Text = string.IsNullOrEmpty(Vars.LastLogin) ? _translator.GetTranslate(TranslatorMgr.TranslateIds.NEVER) : Vars.LastLogin;
            lastIpHolder.Text = Vars.LastIP;
            accountStatusHolder.Text = Vars.AccountStatus;
            // Ban details only when banned
            if (!string.IsNullOrEmpty(Vars.AccountBanDate))
            {
                // Appends the ban details to the status in the form " (ban date - unban date,
                // reason, banned by)"; an empty ban date means no ban and leaves the status
                // unchanged.
                accountStatusHolder.Text += " (" + Vars.AccountBanDate + " - " + Vars.AccountUnbanDate + ", " + Vars.AccountBanReason + ", " + Vars.AccountBannedBy + ")";
            }

            // init data
            InitializeCharacters();
            // These async void calls are not awaited: each returns at its first await, so Load
            // ends before any list is filled, and the three answers may arrive in any order.
            InitializeTeleportDestinations();
            InitializeRewards();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear lists
            spCharacters.Children.Clear();
            // Hides the no-character text so a stale message is not shown before the next
            // character answer arrives.
            noCharacterHolder.Visibility = Visibility.Collapsed;
            cbCharacters.Items.Clear();
            cbDestinations.Items.Clear();
            wpRewards.Children.Clear();
        }

        private void TranslateWpfFields()
        {
            // Reads the interface language from the settings on every call, so a language change
            // takes effect at the next Load.
            _translator = new TranslatorMgr(new CultureInfo(Settings.Default.InterfaceLang));

            usernameTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.USERNAME_TITLE);
            lastLoginTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.LAST_LOGIN_TITLE);
            lastIpTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.LAST_IP_TITLE);
            accountStatusTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.ACCOUNT_STATUS_TITLE);
            charactersTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.CHARACTERS_TITLE);
            noCharacterHolder.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.NO_CHARACTER);
            unstuckTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.UNSTUCK_TITLE);
            unstuckButton.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.UNSTUCK);
        }

        // Characters: the list and the unstuck dropdown each get their own rows
        private async void InitializeCharacters()
        {
            // Both lists are cleared before the request so that reloading never duplicates rows.
            spCharacters.Children.Clear();
            noCharacterHolder.Visibility = Visibility.Collapsed;
            cbCharacters.Items.Clear();

            try
            {
                // The base URL is part of the format string, so it must not contain braces; skey
                // and the account id fill the {0} and {1} slots.
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_characters&accountId={1}", Settings.Default.skey_api, Vars.AccountId);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                // The answer must be a JSON array of character objects; anything else throws and
                // ends in the catch below.
                var arr = JArray.Parse(resultJArray);

                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());
                    // int.Parse throws on a missing or non-numeric field, which stops the loop and
                    // keeps the rows already added; the catch only logs.
                    int guid = int.Parse(obj["guid"]?.ToString());
                    int race = int.Parse(obj["race"]?.ToString());
                    int classId = int.Parse(obj["class"]?.ToString());
                    string name = obj["name"]?.ToString();
                    int level = int.Parse(obj["level"]?.ToString());
                    int gender = int.Parse(obj["gender"]?.ToString());
                    int realmId = int.Parse(obj["realm_id"]?.ToString());

                    // add item
                    spCharacters.Children.Add(new Account_Info_Character_Row(guid, race, classId, name, level, gender, realmId));
                    // A WPF element can have only one parent, so the dropdown gets a second row
                    // object instead of sharing the one shown in the list.
                    cbCharacters.Items.Add(new Dropdown_Character_Row(guid, race, classId, name, level, gender, realmId));
                }

                // An empty array shows the no-character text; a failed request leaves it hidden,
                // since the catch does not touch it.
                if (arr.Count == 0)
                {
                    noCharacterHolder.Visibility = Visibility.Visible;
                }
            }
            catch
            {
                Logger.Error("### Error 320 ###");
            }
        }

        // Unstuck destinations with their costs
        private async void InitializeTeleportDestinations()
        {
            // Cleared first so a new Load does not add destinations twice; if the request fails,
            // the dropdown stays empty and unstuck cannot be sent.
            cbDestinations.Items.Clear();

            try
            {
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_teleport_destinations&lang={1}", Settings.Default.skey_api, Settings.Default.InterfaceLang);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());

                    // add item
                    cbDestinations.Items.Add(new Account_Info_Teleport_Destination_Dropdown_Row(
                                                             int.Parse(obj["id"]?.ToString()),
                                                             int.Parse(obj["dp_price"]?.ToString()),
                                                             int.Parse(obj["vp_price"]?.ToString()),
                                                             obj["name"]?.ToString()
                                                             ));
                }
            }
            catch
            {
                Logger.Error("### Error 321 ###");
            }
        }

        // Rewards: a click on one opens the Inventory page
        private async void InitializeRewards()
        {
            wpRewards.Children.Clear();

            try
            {
                // Same request as the Inventory page, but here each reward becomes a compact row.
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_inventory&accountId={1}&lang={2}", Settings.Default.skey_api, Vars.AccountId, Settings.Default.InterfaceLang);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());
                    // bool.Parse accepts only true or false text, in any case, so a value such as
                    // 1 throws and ends the loop.
                    Account_Info_Inventory_Row row = new Account_Info_Inventory_Row(
                                                             int.Parse(obj["reward_id"]?.ToString()),
                                                             obj["picture_url"]?.ToString(),
                                                             obj["acquired_on"]?.ToString(),
                                                             obj["title"]?.ToString(),
                                                             obj["description"]?.ToString(),
                                                             bool.Parse(obj["required_player"]?.ToString()),
                                                             bool.Parse(obj["required_input"]?.ToString())
                                                             );
                    // The row has no click handler of its own
                    row.MouseLeftButtonUp += InventoryRow_MouseLeftButtonUp;

                    // add item
                    wpRewards.Children.Add(row);
                }
            }
            catch
            {
                Logger.Error("### Error 322 ###");
            }
        }

        private void InventoryRow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The concrete MainWindow is needed to reach its other pages; under any other main
            // window the click does nothing.
            if (Application.Current.MainWindow is MainWindow launcher)
            {
                // Unload comes first, so this page fades out and drops its rows while the
                // Inventory page fades in and loads its own.
                Unload();
                launcher.pageAccountInventory.Load();
                // The Inventory has no menu button: the Account button leads back.
                launcher.lsButtonAccount.IsEnabled = true;
            }
        }

        /// <summary>
        /// Asks for confirmation, then sends the unstuck of the picked character to the picked
        /// destination. Nothing is sent while either is not picked.
        /// </summary>
        private void unstuckButton_Click(object sender, RoutedEventArgs e)
        {
            // as yields null both when nothing is picked and when the item is not of the expected
            // row type.
            Dropdown_Character_Row character = cbCharacters.SelectedItem as Dropdown_Character_Row;
            Account_Info_Teleport_Destination_Dropdown_Row destination = cbDestinations.SelectedItem as Account_Info_Teleport_Destination_Dropdown_Row;

            if (character == null || destination == null)
            {
                Extensions.ShowPopup(Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.SELECT_CHARACTER), Application.Current.MainWindow);
                return;
            }

            if (Application.Current.MainWindow is MainWindow launcher)
            {
                // The question ends with the destination name in brackets and a question mark, for
                // example the question text followed by " (name)?".
                var unstuckConfirmationDialog = new Simple_Confirmation_Dialog(_translator.GetTranslate(TranslatorMgr.TranslateIds.CHARACTER_UNSTUCK_TITLE), _translator.GetTranslate(TranslatorMgr.TranslateIds.CHARACTER_UNSTUCK_QUESTION) + " (" + destination.pName + ")?");
                unstuckConfirmationDialog.ClipToBounds = true;
                // A high z-index keeps the dialog above the other children of the main grid it is
                // added to below.
                Panel.SetZIndex(unstuckConfirmationDialog, 10000);
                // The handler captures the character and destination picked at click time, so
                // changing the dropdowns while the dialog is open does not change what is sent; a
                // declined dialog sends nothing.
                unstuckConfirmationDialog.OnConfirmationChanged += async (os, be) =>
                {
                    if (unstuckConfirmationDialog.IsConfirmed)
                    {
                        try
                        {
                            string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&try_unstuck&accountId={1}&characterGuid={2}&realmId={3}&destinationId={4}",
                                                                            Settings.Default.skey_api, Vars.AccountId, character.pGuid, character.pRealmId, destination.pTeleportID);
                            string result = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                            JObject json = JObject.Parse(result);

                            // Only the string "1" counts as success; any other value or a missing
                            // key shows the failure popup.
                            if (json["unstuck"]?.ToString() == "1")
                            {
                                // The cost was taken from the account's points
                                launcher.donatePointsHolder.Text = json["synolia_points"]?.ToString();
                                launcher.votePointsHolder.Text = json["vote_points"]?.ToString();
                                Extensions.ShowPopup(Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.CHARACTER_UNSTUCK), Application.Current.MainWindow);
                            }
                            else
                            {
                                Extensions.ShowPopup(Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.CHARACTER_UNSTUCK_FAILED), Application.Current.MainWindow);
                            }
                        }
                        catch
                        {
                            Logger.Error("### Error 323 ###");
                            // A network or parsing error shows the user the same failure popup as
                            // a refusal from the API, and also writes a log entry.
                            Extensions.ShowPopup(Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.CHARACTER_UNSTUCK_FAILED), Application.Current.MainWindow);
                        }
                    }
                };
                // Adding it to the main window's grid is what shows the dialog over the whole
                // launcher.
                launcher.mainGrid.Children.Add(unstuckConfirmationDialog);
            }
        }
    }
}
