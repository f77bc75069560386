/*
 * Shows one inventory reward and lets the user redeem it through the web API. The constructor only
 * stores the values; Loaded fills the view, shows the character list and the text box only when
 * the reward needs them, and starts loading characters. btnUse_Click checks those required
 * choices, sends a use_reward query, and closes through Answer only when the server replies that
 * the reward was used. Otherwise the dialog stays open with the server's reason or an error code.
 * Cancel closes it with IsUsed still false.
 */
using System;
using System.Globalization;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using EvtaVel.Library;
using EvtaVel.Modules.Account_Inventory;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;

namespace EvtaVel.Dialogs
{
    /// <summary>
    /// Shows an inventory reward and uses it. The caller reads IsUsed in OnConfirmationChanged;
    /// the dialog then removes itself.
    /// </summary>
    public partial class Inventory_Item_Dialog : UserControl
    {
        TranslatorMgr _translator;

        public event EventHandler<bool> OnConfirmationChanged;
        /// <summary>
        /// Becomes true only after the server confirms the use; cancel, a refusal or a failed
        /// request leave it false.
        /// </summary>
        public bool IsUsed { get; private set; }

        private int pRewardId;
        private string pPictureUrl;
        private string pAcquiredOn;
        private string pTitle;
        private string pDescription;
        /// <summary>
        /// These two flags decide both which panels Loaded shows and which checks btnUse_Click
        /// makes before sending.
        /// </summary>
        private bool pRequiredPlayer;
        private bool pRequiredInput;

        public Inventory_Item_Dialog(int rewardId, string pictureUrl, string acquiredOn, string title, string description, bool requiredPlayer, bool requiredInput)
        {
            InitializeComponent();
            this.pRewardId = rewardId;
            this.pPictureUrl = pictureUrl;
            this.pAcquiredOn = acquiredOn;
            this.pTitle = title;
            this.pDescription = description;
            this.pRequiredPlayer = requiredPlayer;
            this.pRequiredInput = requiredInput;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Must run before LoadCharacters below, which reads _translator for its status text.
            TranslateWpfFields();

            // With UriKind.Absolute, a relative or malformed picture address throws here, inside
            // Loaded.
            Extensions.SetImageBrushSource(pictureHolder, pPictureUrl, UriKind.Absolute);
            titleHolder.Text = pTitle;
            acquiredOnHolder.Text = pAcquiredOn;
            descriptionHolder.Text = pDescription;

            if (pRequiredPlayer)
            {
                spCharacter.Visibility = Visibility.Visible;
                LoadCharacters();
            }
            if (pRequiredInput)
            {
                spInput.Visibility = Visibility.Visible;
            }
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new CultureInfo(Settings.Default.InterfaceLang));
            selectCharacterTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.SHOP_ARTICLE_SELECT_CHAR);
            btnCancel.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.SHOP_ARTICLE_CANCEL_BUTTON);
        }

        /// <summary>
        /// Being async void, it returns to Loaded at the first await; the rows are added later,
        /// when the reply arrives.
        /// </summary>
        private async void LoadCharacters()
        {
            statusHolder.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.SHOP_ARTICLE_LOADING_CHAR);
            try
            {
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_characters&accountId={1}", Settings.Default.skey_api, Vars.AccountId);
                string result = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                JArray arr = JArray.Parse(result);
                foreach (var item in arr)
                {
                    // A missing numeric field makes ToString fail on null and lands in the catch;
                    // rows added before that element stay in the list.
                    JObject obj = JObject.Parse(item.ToString());
                    charactersHolder.Items.Add(new Dropdown_Character_Row(int.Parse(obj["guid"].ToString()), int.Parse(obj["race"].ToString()), int.Parse(obj["class"].ToString()),
                        obj["name"]?.ToString(), int.Parse(obj["level"].ToString()), int.Parse(obj["gender"].ToString()), int.Parse(obj["realm_id"].ToString())));
                }
                // An empty array shows the no-character text; otherwise the loading text is
                // cleared.
                statusHolder.Text = arr.Count == 0 ? _translator.GetTranslate(TranslatorMgr.TranslateIds.NO_CHARACTER) : "";
            }
            catch
            {
                // Shown in the dialog, which covers the main window's popups.
                string msgError = "### Error 352 ###";
                Logger.Error(msgError);
                statusHolder.Text = msgError;
            }
        }

        private void Answer()
        {
            // The event fires before removal, so the handler already sees the final IsUsed; a
            // parent that is not a Panel keeps the dialog.
            OnConfirmationChanged?.Invoke(this, IsUsed);
            (Parent as Panel)?.Children.Remove(this);
        }

        private async void btnUse_Click(object sender, RoutedEventArgs e)
        {
            // Not required: character 0, realm 0 and an empty text.
            int characterGuid = 0;
            int realmId = 0;
            string input = "";

            if (pRequiredPlayer)
            {
                // With nothing selected the cast gives null and no request is sent.
                Dropdown_Character_Row character = charactersHolder.SelectedItem as Dropdown_Character_Row;
                if (character == null)
                {
                    statusHolder.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.SELECT_CHARACTER);
                    return;
                }
                characterGuid = character.pGuid;
                realmId = character.pRealmId;
            }
            if (pRequiredInput)
            {
                input = inputHolder.Text.Trim();
                // Text made only of spaces trims to empty and is refused the same way.
                if (input.Length == 0)
                {
                    statusHolder.Text = "Please enter the text for this reward.";
                    return;
                }
            }

            // Disabled while the request runs, so a second click can't send a second use_reward.
            btnUse.IsEnabled = false;
            statusHolder.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.SHOP_ARTICLE_PLEASE_WAIT);
            try
            {
                // EscapeDataString keeps the text inside its parameter: "a b&c" is sent as
                // "a%20b%26c".
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&use_reward&accountId={1}&rewardId={2}&characterGuid={3}&realmId={4}&input={5}",
                    Settings.Default.skey_api, Vars.AccountId, pRewardId, characterGuid, realmId, Uri.EscapeDataString(input));
                string result = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                JObject json = JObject.Parse(result);
                // Only a value whose text is "1" counts; a missing key gives null and is treated
                // as a refusal.
                if (json["used"]?.ToString() == "1")
                {
                    IsUsed = true;
                    Answer();
                    return;
                }
                // Refused: the server's reason stays in the dialog.
                statusHolder.Text = json["reason"]?.ToString();
            }
            catch
            {
                string msgError = "### Error 353 ###";
                Logger.Error(msgError);
                statusHolder.Text = msgError;
            }
            // Reached only after a refusal or an error, so the user can try again.
            btnUse.IsEnabled = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Answer();
        }
    }
}
