/*
 * Shows one installed addon with its name, author, version and size, and lets the user delete it.
 * On Loaded the captions and button text are translated for the InterfaceLang culture, then the
 * stored strings are copied into the holders. The remove button deletes the addon's folder
 * together with everything inside it and asks the main window's addon page to load again; if an
 * exception is thrown the page is loaded as well and the exception message is shown in a popup.
 */
using EvtaVel.Translator;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using static EvtaVel.Translator.TranslatorMgr;

namespace EvtaVel.Modules.Addons
{
    public partial class Addon_Row : UserControl
    {
        TranslatorMgr _translator;
        private string pFolderPath;
        private string pTitle;
        private string pAuthor;
        private string pVersion;
        private string pSize;

        /// <summary>
        /// All values arrive as ready-made strings, size included; the row shows them without any
        /// conversion.
        /// </summary>
        public Addon_Row(string folderPath, string title, string author, string version, string size)
        {
            InitializeComponent();
            this.pFolderPath = folderPath;
            this.pTitle = title;
            this.pAuthor = author;
            this.pVersion = version;
            this.pSize = size;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TranslateWpfFields();

            this.nameHolder.Text = this.pTitle;
            this.authorHolder.Text = this.pAuthor;
            this.versionHolder.Text = this.pVersion;
            this.sizeHolder.Text = this.pSize;
        }

        private void TranslateWpfFields()
        {
            // Set buttons and so on
             _translator = new TranslatorMgr(new System.Globalization.CultureInfo(Properties.Settings.Default.InterfaceLang));
            this.addonAuthorTitle.Text = _translator.GetTranslate(TranslateIds.ADDON_AUTHOR_TITLE);
            this.addonVersionTitle.Text = _translator.GetTranslate(TranslateIds.ADDON_VERSION_TITLE);
            this.addonSizeTitle.Text = _translator.GetTranslate(TranslateIds.ADDON_SIZE_TITLE);
            this.removeButton.Content = _translator.GetTranslate(TranslateIds.ADDON_REMOVE_BUTTON);
        }

        private void removeButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            // Nothing happens when the main window is not a MainWindow or when the folder no
            // longer exists, so clicking a row whose folder is already gone does nothing.
            if (mainWindow != null && Directory.Exists(this.pFolderPath))
            {
                try
                {
                    DirectoryInfo di = new DirectoryInfo(this.pFolderPath);
                    // If deletion fails partway, the page is reloaded and the error is shown.
                    di.Delete(true);

                    //Simply Reload the addon page.
                    mainWindow.pageAddons.Load();
                }
                catch (System.Exception ex)
                {
                    mainWindow.pageAddons.Load();
                    Extensions.ShowPopup(Properties.Settings.Default.AppName, ex.Message, mainWindow);
                }
            }
        }

    }
}
