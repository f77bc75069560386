using System;
using System.IO;
using System.Windows;
using EvtaVel.Library;
using EvtaVel.Properties;
using EvtaVel.Translator;

namespace EvtaVel
{
    /// <summary>
    /// The modal choice between the full and the minimal client before an install. Closing it
    /// without a choice leaves the main window without a client type.
    /// </summary>
    public partial class ChooseClientWindow : Window
    {
        private readonly MainWindow mainWindow;
        private readonly TranslatorMgr _translator;
        private readonly string confDownload = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\download.txt";

        public ChooseClientWindow(MainWindow mainWindow, TranslatorMgr translator)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            _translator = translator;
            Owner = mainWindow;

            // Only a choice made in this window counts, not one left from an earlier install.
            mainWindow.SetClientChoice("");

            btnFullClient.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.FULL_CLIENT);
            btnMinimalClient.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.MINIMAL_CLIENT);
        }

        private void ChooseClient(string type)
        {
            mainWindow.SetClientChoice(type);
            try
            {
                // InitializeLauncher and SettingsWindow read the first line back.
                File.WriteAllText(confDownload, type);
            }
            catch
            {
                string msgError = "### Error 351 ###";
                Logger.Error(msgError);
                Extensions.ShowPopup(Settings.Default.AppName, msgError, mainWindow);
            }
            Close();
        }

        private void btnFullClient_Click(object sender, RoutedEventArgs e)
        {
            ChooseClient("FULL");
        }

        private void btnMinimalClient_Click(object sender, RoutedEventArgs e)
        {
            ChooseClient("MINIMAL");
        }
    }
}
