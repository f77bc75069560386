using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using EvtaVel.Library;
using EvtaVel.Properties;
using EvtaVel.Translator;

namespace EvtaVel
{
    /// <summary>
    /// The modal language picker: opened by MainWindow at first start (no langue.txt yet) and by
    /// the Language button of the game options popup.
    /// </summary>
    public partial class LanguagesWindow : Window
    {
        private TranslatorMgr _translator;
        private readonly MainWindow mainWindow;
        private readonly string confLangue = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\langue.txt";

        public LanguagesWindow(Window mainWindow)
        {
            InitializeComponent();
            // The language reload needs the MainWindow.
            this.mainWindow = (MainWindow)mainWindow;
            // At first start the main window has not been shown yet and can't be the owner.
            if (mainWindow.IsVisible)
            {
                Owner = mainWindow;
            }
            TranslateWpfFields();
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new CultureInfo(Settings.Default.InterfaceLang));
            languageTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.GAME_MORE_LANGUAGE_TITLE);
        }

        private void btnLanguage_Click(object sender, RoutedEventArgs e)
        {
            // Each button holds its locale in Tag.
            string locale = (string)((Button)sender).Tag;
            try
            {
                File.WriteAllText(confLangue, locale);
                mainWindow.ReloadLanguages(locale);
            }
            catch
            {
                string msgError = "### Error 350 ###";
                Logger.Error(msgError);
                Extensions.ShowPopup(Settings.Default.AppName, msgError, mainWindow);
            }
            Close();
        }
    }
}
