/*
 * A settings window that stores launcher choices as small text files in one folder under the
 * user's local application data. Its buttons mark the game data for repair or reinstall, save a
 * language tag or a game folder path, and then have the main window react through its own methods.
 * The window needs the main window and a translator at construction, and it reads download.txt
 * when it loads to decide whether repair is offered. A small factory at the end builds web clients
 * with caching turned off.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvtaVel.Translator;
using System.Windows.Forms;


namespace EvtaVel
{
    /// <summary>
    /// Logique d'interaction pour SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : System.Windows.Window
    {
        /// <summary>
        /// Nullable only in its type: the constructor always sets it, so later calls use the
        /// null-forgiving operator.
        /// </summary>
        private MainWindow? mainWindow;
        private readonly TranslatorMgr _translator;

        /// <summary>
        /// The cast throws InvalidCastException unless the caller passes the launcher's MainWindow.
        /// Button labels are translated once, here.
        /// </summary>
        public SettingsWindow(Window mainWindow, TranslatorMgr translator)
        {
            InitializeComponent();

            this.mainWindow = (MainWindow)mainWindow;
            _translator = translator;

            RepairButton.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.REPAIR_GAME);
            ReinstallButton.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.REINSTALL_GAME);
            changeGameFolder.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.CHANGE_GAME_FOLDER);

            // Version du launcher
            string version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            // FileVersion can be null, in which case the label shows nothing.
            settingsVersion.Content = version;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        private void CloseButtonSettings_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Only an exact, case-sensitive first line of "FULL" shows Repair, and an empty file hides
        /// it. If download.txt is missing, the button keeps the visibility set in the XAML. Hidden
        /// keeps the button's layout space, unlike Collapsed.
        /// </summary>
        private void LoadData()
        {
            string appdata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia\download.txt";    // %localappdata%
            if (File.Exists(appdata))
            {
                string[] lines = File.ReadAllLines(appdata);
                if (lines.Length > 0 && lines[0] == "FULL")
                {
                    RepairButton.Visibility = Visibility.Visible;
                } else
                {
                    RepairButton.Visibility = Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Any answer other than Yes, including closing the box, leaves every file untouched.
        /// </summary>
        private void ReinstallButton_Click(object sender, RoutedEventArgs e)
        {
            var result = System.Windows.MessageBox.Show(_translator.GetTranslate(TranslatorMgr.TranslateIds.REINSTALL_GAME_CONFIRM), "EvtaVel", System.Windows.MessageBoxButton.YesNo);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }
            DeleteAppDataFile();
        }
        private void RepairButton_Click(object sender, RoutedEventArgs e)
        {
            // No existence check is made for the folder, and WriteAllText does not create
            // directories. Unlike reinstall, this handler leaves the window open after its
            // message.
            string appdataDownload = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia\downloadIndex.txt";   // %localappdata%
            // A repair is requested by writing PRE-INSTALL to synolia.txt and resetting
            // downloadIndex.txt to "0": the main window's Install button then downloads the
            // complete data again from the first file.
            File.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia\synolia.txt", "PRE-INSTALL");
            File.WriteAllText(appdataDownload, "0");
            mainWindow!.ActiveInstallButton();
            System.Windows.MessageBox.Show(_translator.GetTranslate(TranslatorMgr.TranslateIds.DATA_SAVED), "EvtaVel", MessageBoxButton.OK);
        }
        private void DeleteAppDataFile()
        {
            // The trailing backslash lets file names be appended directly, as in appdata +
            // "synolia.txt".
            string appdata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia\" ;
            // If the Synolia folder holds no files, nothing is deleted, no message is shown and
            // the window stays open.
            int files = Directory.GetFiles(appdata, "*.*").Length;
            if (files != 0)
            {
                // A reinstall is requested by deleting synolia.txt and downloadIndex.txt, as the
                // options popup's reinstall does, and showing the Install button. Both branches
                // close the window, and only the message says whether the file existed.
                if (File.Exists(appdata + @"synolia.txt"))
                {
                    File.Delete(appdata + @"synolia.txt");
                    // File.Delete raises no error when the file is absent, so reinstall still
                    // proceeds if downloadIndex.txt was never written.
                    File.Delete(appdata + @"downloadIndex.txt");
                    mainWindow!.ActiveInstallButton();
                    System.Windows.MessageBox.Show(_translator.GetTranslate(TranslatorMgr.TranslateIds.DATA_SAVED), "EvtaVel", MessageBoxButton.OK);
                    Close();
                } else
                {
                    System.Windows.MessageBox.Show(_translator.GetTranslate(TranslatorMgr.TranslateIds.DATA_NOT_SAVED_CLICK_PLAY), "EvtaVel", MessageBoxButton.OK);
                    Close();
                }
            }
        }

        // Language
        private void ChangerLangue(string langue)
        {
            try
            {
                File.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia\langue.txt", langue);

                // reload
                try
                {
                    mainWindow!.ReloadLanguages(langue);
                } catch
                {
                    System.Windows.MessageBox.Show("### Error 201 ###\nError on reload languages", "EvtaVel", MessageBoxButton.OK);
                }
            } catch
            {
                System.Windows.MessageBox.Show("### Error 202 ###\nError write langueConf file", "EvtaVel", MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Each language handler differs only in the fixed culture tag it passes to ChangerLangue.
        /// </summary>
        private void ChangeLangue_DE_Click(object sender, RoutedEventArgs e)
        {
            ChangerLangue("de-DE");
        }
        private void ChangeLangue_EN_Click(object sender, RoutedEventArgs e)
        {
            ChangerLangue("en-US");
        }
        private void ChangeLangue_ES_Click(object sender, RoutedEventArgs e)
        {
            ChangerLangue("es-ES");
        }
        private void ChangeLangue_FR_Click(object sender, RoutedEventArgs e)
        {
            ChangerLangue("fr-FR");
        }
        private void ChangeLangue_RU_Click(object sender, RoutedEventArgs e)
        {
            ChangerLangue("ru-RU");
        }
        private void ChangeLangue_PT_Click(object sender, RoutedEventArgs e)
        {
            ChangerLangue("pt-PT");
        }
        private void ChangeLangue_PL_Click(object sender, RoutedEventArgs e)
        {
            ChangerLangue("pl-PL");
        }
        private void ChangeLangue_SR_Click(object sender, RoutedEventArgs e)
        {
            ChangerLangue("sr-SR");
        }


        // Choisir le dossier du jeu
        private void ChangeGameFolder_Click(object sender, RoutedEventArgs e)
        {
            // PATH GAME
            string path = "";
            // launcher.txt holds the chosen game folder with a trailing backslash. For example,
            // picking C:\Games\Game stores "C:\Games\Game\". Cancelling the dialog leaves the file
            // as it was.
            string appdataPathGame = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia\launcher.txt";   // %localappdata%
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // Selectionner dossier
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                path = dialog.SelectedPath + @"\";
                File.WriteAllText(appdataPathGame, path);
                System.Windows.MessageBox.Show(_translator.GetTranslate(TranslatorMgr.TranslateIds.DATA_SAVED_CLICK_PLAY), "EvtaVel", MessageBoxButton.OK);
            }
        }
    }

    /// <summary>
    /// Each call returns a new client whose NoCacheNoStore policy means responses are neither
    /// served from nor stored in the HTTP cache. The caller owns the disposable client.
    /// </summary>
    public class WebClientFactory
    {
        public System.Net.WebClient Create()
        {
            return new System.Net.WebClient
            {
                CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore)
            };
        }
    }
}
