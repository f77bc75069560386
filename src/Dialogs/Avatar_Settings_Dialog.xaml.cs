using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using EvtaVel.Library;
using EvtaVel.Properties;
using EvtaVel.Translator;

namespace EvtaVel.Dialogs
{
    /// <summary>
    /// Shows the current avatar and asks for the address of a new image. The caller reads
    /// AvatarChanged and pNewAvatarUrl in OnConfirmationChanged; the dialog then removes itself.
    /// </summary>
    public partial class Avatar_Settings_Dialog : UserControl
    {
        TranslatorMgr _translator;

        public event EventHandler<bool> OnConfirmationChanged;
        public bool AvatarChanged { get; private set; }
        public string pNewAvatarUrl;
        private string pCurrentAvatarUrl;

        /// <summary>
        /// currentAvatarUrl is the avatar's source: an http address, the relative path of the
        /// default avatar, or null when the avatar is not loaded yet.
        /// </summary>
        public Avatar_Settings_Dialog(string currentAvatarUrl)
        {
            InitializeComponent();
            this.pCurrentAvatarUrl = currentAvatarUrl;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TranslateWpfFields();

            if (string.IsNullOrEmpty(pCurrentAvatarUrl))
            {
                Extensions.SetImageBrushSource(currentAvatarHolder, "/EvtaVel;component/Assets/default_avatar.jpg", UriKind.Relative);
            }
            else
            {
                Extensions.SetImageBrushSource(currentAvatarHolder, pCurrentAvatarUrl, UriKind.RelativeOrAbsolute);
            }
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new CultureInfo(Settings.Default.InterfaceLang));
            btnSave.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.SAVE);
            btnCancel.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.SHOP_ARTICLE_CANCEL_BUTTON);
        }

        private void Answer()
        {
            OnConfirmationChanged?.Invoke(this, AvatarChanged);
            (Parent as Panel)?.Children.Remove(this);
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // An empty or unchanged address, or one that isn't an absolute http or https address, is no change.
            string url = newAvatarUrlHolder.Text.Trim();
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && url != pCurrentAvatarUrl)
            {
                pNewAvatarUrl = url;
                AvatarChanged = true;
            }
            Answer();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Answer();
        }
    }
}
