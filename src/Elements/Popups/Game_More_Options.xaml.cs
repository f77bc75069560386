/*
 * Drives the main window's options popup. It shows translated labels, the current interface
 * language, and whether cache clearing and auto-login are on or off. It also lets the user change
 * those settings, pick a game folder, open the log, or reset the install state. Each setting
 * change is saved to Settings.Default at once, and then UserControl_Loaded runs again to repaint
 * the status labels. Toggle fades the popup in or out and reads isUpdating from the main window to
 * set the folder and reinstall buttons. A server status row is built at construction and rebuilt
 * every 60 seconds by a self-restarting timer.
 */
using System;
using EvtaVel.Library;
using EvtaVel.Translator;
using EvtaVel.Properties;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvtaVel.Logic;
using static EvtaVel.Translator.TranslatorMgr;
using System.Windows.Threading;
using EvtaVel.Elements.Spinners;
using EvtaVel.Modules.Realms;
using EvtaVel.Dialogs;
using System.Windows.Forms;
using System.Text.Json;

namespace EvtaVel.Elements.Popups
{
    /// <summary>
    /// The preview window for game options
    /// </summary>
    public partial class Game_More_Options : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Replaced on each TranslateWpfFields call with a translator for the current
        /// InterfaceLang, so later lookups follow the language saved most recently.
        /// </summary>
        private TranslatorMgr _translator;

        /// <summary>
        /// Create new game options
        /// </summary>
        public Game_More_Options()
        {
            InitializeComponent();
            // Must run before anything reads _translator, such as the Loaded handler, because this
            // call is what creates it.
            TranslateWpfFields();
            // Not awaited: the method is async void, so the constructor returns once the spinner
            // is added and the status row appears later.
            InitializeRealmsStatus();
        }

        /// <summary>
        /// Toggle game options
        /// </summary>
        public void Toggle()
        {
            // Translating again here picks up a language changed through LanguagesWindow since the
            // control was built.
            TranslateWpfFields();
            var mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
            {
                // While the main window reports an update in progress, the folder change and
                // reinstall buttons are disabled; once it has ended they are enabled again.
                btnLocateGame.IsEnabled = !mainWindow.isUpdating;
                btnReinstallGame.IsEnabled = !mainWindow.isUpdating;
            }
            // Shows the saved language's name in its own script; any code not listed falls back to
            // English (US).
            switch (Properties.Settings.Default.InterfaceLang)
            {
                case "en-US":
                    selectedLangHolder.Text = "English (US)";
                    break;
                case "fr-FR":
                    selectedLangHolder.Text = "Français (FR)";
                    break;
                case "de-DE":
                    selectedLangHolder.Text = "Deutsch (DE)";
                    break;
                case "es-ES":
                    selectedLangHolder.Text = "Spanich (ES)";
                    break;
                case "ru-RU":
                    selectedLangHolder.Text = "Русский (RU)";
                    break;
                case "pt-PT":
                    selectedLangHolder.Text = "Português (PT)";
                    break;
                case "pl-PL":
                    selectedLangHolder.Text = "Polski (PL)";
                    break;
                case "sr-SR":
                    selectedLangHolder.Text = "Српски (SR)";
                    break;
                default:
                    selectedLangHolder.Text = "English (US)";
                    break;
            }
            // The same call closes an open popup with a 300 ms fade and opens one in any other
            // state, Hidden or Collapsed, with MoveUpAndFadeIn.
            if (Visibility == System.Windows.Visibility.Visible)
            {
                Animations.FadeOut(this, 300);
                return;
            }
            Animations.MoveUpAndFadeIn(this, 1000, 1000);
        }

        /// <summary>
        /// On page loaded
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Events</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Also the refresh routine after each setting change: it rewrites both status labels
            // from the saved flags, green #FF00FF00 for enabled and red #FFFF0000 for disabled.
            cacheStatusHolder.Text = Settings.Default.ClearCache ? _translator.GetTranslate(TranslateIds.GAME_MORE_ENABLED_TITLE) : _translator.GetTranslate(TranslateIds.GAME_MORE_DISABLED_TITLE);
            cacheStatusHolder.Foreground = Extensions.GetColorFromHex(Settings.Default.ClearCache ? "#FF00FF00" : "#FFFF0000");

            autoLoginStatusHolder.Text = Settings.Default.AutoLogin ? _translator.GetTranslate(TranslateIds.GAME_MORE_ENABLED_TITLE) : _translator.GetTranslate(TranslateIds.GAME_MORE_DISABLED_TITLE);
            autoLoginStatusHolder.Foreground = Extensions.GetColorFromHex(Settings.Default.AutoLogin ? "#FF00FF00" : "#FFFF0000");
        }

        /// <summary>
        /// Translate current UI
        /// </summary>
        private void TranslateWpfFields()
        {
            // Replaced before any label is set, so every text below comes from the same saved
            // culture.
            _translator = new TranslatorMgr(new CultureInfo(Settings.Default.InterfaceLang));
            gameMoreLauncherOptionsTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_LAUNCHER_OPTIONS_TITLE);
            gameMoreLanguageTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_LANGUAGE_TITLE);
            gameMoreAutoLoginTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_AUTO_LOGIN_TITLE);
            gameMoreAutoClearCacheTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_AUTO_CLEAR_CACHE_TITLE);
            gameMoreDisplayLogsTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_DISPLAY_LOGS_TITLE);
            gameMoreGameOptionsTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_GAME_OPTIONS_TITLE);
            gameMoreChangeFolderTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_CHANGE_FOLDER_TITLE);
            gameMoreReinstallGameTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_REINSTALL_GAME_TITLE);
            gameMoreServerStatusTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_SERVER_STATUS_TITLE);
            gameMoreAutoClearCachePopTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_AUTO_CLEAR_CACHE_POP_TITLE);
            gameMoreAutoLoginPopTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_AUTO_LOGIN_POP_TITLE);
            gameMoreClearCacheEnabledTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_ENABLED_TITLE);
            gameMoreClearCacheDisabledTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_DISABLED_TITLE);
            gameMoreAutoLoginEnabledTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_ENABLED_TITLE);
            gameMoreAutoLoginDisabledTitle.Text = _translator.GetTranslate(TranslateIds.GAME_MORE_DISABLED_TITLE);

            // The same status refresh as UserControl_Loaded, repeated so the labels match the new
            // language when Toggle translates again.
            cacheStatusHolder.Text = Settings.Default.ClearCache ? _translator.GetTranslate(TranslateIds.GAME_MORE_ENABLED_TITLE) : _translator.GetTranslate(TranslateIds.GAME_MORE_DISABLED_TITLE);
            cacheStatusHolder.Foreground = Extensions.GetColorFromHex(Settings.Default.ClearCache ? "#FF00FF00" : "#FFFF0000");

            autoLoginStatusHolder.Text = Settings.Default.AutoLogin ? _translator.GetTranslate(TranslateIds.GAME_MORE_ENABLED_TITLE) : _translator.GetTranslate(TranslateIds.GAME_MORE_DISABLED_TITLE);
            autoLoginStatusHolder.Foreground = Extensions.GetColorFromHex(Settings.Default.AutoLogin ? "#FF00FF00" : "#FFFF0000");
        }

        /// <summary>
        /// Initialize realms status
        /// </summary>
        private async void InitializeRealmsStatus()
        {
            // A 25 by 25 spinner fills the status panel while the connection check runs; Clear
            // below removes it.
            spRealmsStatus.Children.Add(new Viewbox()
            {
                Child = new Spinner_1(),
                Width = 25,
                Height = 25,
                Margin = new Thickness(0, 15, 0, 0)
            });
            LauncherLogic logic = new LauncherLogic(new AddressSet());
            // world_port is stored as text and parsed with int.Parse, so it must hold a whole
            // number.
            bool serverStatus = await logic.CheckConnectionToServerAsync(Properties.Settings.Default.world_ip, int.Parse(Properties.Settings.Default.world_port));
            // Clearing removes the spinner and any row from an earlier run, so each refresh leaves
            // one status row in the panel.
            spRealmsStatus.Children.Clear();
            // The row is given a fixed index and server name together with the result of the
            // connection check.
            Realm_Status_Row_Small realmStatus = new Realm_Status_Row_Small(1, "Synolia Server", serverStatus);
            realmStatus.Margin = new Thickness(0, 15, 0, 0);
            spRealmsStatus.Children.Add(realmStatus);

            // Refresh every 60 second
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(60);
            // Each tick stops this timer and calls the method again, which creates a fresh timer,
            // so the check repeats every 60 seconds with only the newest timer running.
            timer.Tick += (ds, de) =>
            {
                timer.Stop();
                InitializeRealmsStatus();
            };
            timer.Start();
        }
        private void btnHDMenu_Click(object sender, RoutedEventArgs e)
        {
            // Only shows the HD choice panel; the setting itself changes in the Enable and Disable
            // handlers.
            Animations.FadeIn(this.spHDClientMenu, 300);
        }
        private void btnHDEnable_Click(object sender, RoutedEventArgs e)
        {
            // Saved at once so the choice survives the launcher restart that the popup below asks
            // for.
            Settings.Default.HDTextures = true;
            Settings.Default.Save();
            // Repaints the status labels from the saved settings, as the other option handlers do.
            UserControl_Loaded(sender, e);
            Animations.FadeOut(this.spHDClientMenu, 300);
            Extensions.ShowPopup(Settings.Default.AppName, "HD Client Settings Enabled, launcher restart is required", System.Windows.Application.Current.MainWindow);
        }
        private void btnHDDisable_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.HDTextures = false;
            Settings.Default.Save();
            UserControl_Loaded(sender, e);
            Animations.FadeOut(this.spHDClientMenu, 300);
        }

        private void btnAutoClearCache_Click(object sender, RoutedEventArgs e)
        {
            // Opens the on/off panel; btnClearCacheOn_Click or btnClearCacheOff_Click applies the
            // choice and closes it.
            Animations.FadeIn(spClearCacheMenu, 300);
        }
        private void btnClearCacheOn_Click(object sender, RoutedEventArgs e)
        {
            // The flag is saved before UserControl_Loaded reads it, so the label already shows the
            // new state.
            Settings.Default.ClearCache = true;
            Settings.Default.Save();
            UserControl_Loaded(sender, e);
            Animations.FadeOut(spClearCacheMenu, 300);
        }
        private void btnClearCacheOff_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.ClearCache = false;
            Settings.Default.Save();
            UserControl_Loaded(sender, e);
            Animations.FadeOut(spClearCacheMenu, 300);
        }

        private void btnAutoLogin_Click(object sender, RoutedEventArgs e)
        {
            // Opens the on/off panel; btnAutoLoginOn_Click or btnAutoLoginOff_Click applies the
            // choice and closes it.
            Animations.FadeIn(spAutoLoginMenu, 300);
        }
        private void btnAutoLoginOn_Click(object sender, RoutedEventArgs e)
        {
            // Saved before the refresh call so the label reads the new value.
            Settings.Default.AutoLogin = true;
            Settings.Default.Save();
            UserControl_Loaded(sender, e);
            Animations.FadeOut(spAutoLoginMenu, 300);
        }
        private void btnAutoLoginOff_Click(object sender, RoutedEventArgs e)
        {
            // Turning auto-login off also deletes the saved login file in
            // LocalApplicationData\Synolia. A missing file is skipped.
            string loginFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\Synolia.xml");
            if (File.Exists(loginFilePath))
            {
                File.Delete(loginFilePath);
            }
            // Set only after the file is gone; if Delete throws, the flag stays on and the panel
            // stays open.
            Settings.Default.AutoLogin = false;
            Settings.Default.Save();
            UserControl_Loaded(sender, e);
            Animations.FadeOut(spAutoLoginMenu, 300);
        }

        private void btnLocateGame_Click(object sender, RoutedEventArgs e)
        {
            // Logged on entry, so the log records every attempt, including cancelled ones and
            // attempts made during an update.
            Logger.Debug($"btnLocateGame_Click");
            var mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
            {
                // During an update the click does nothing, in line with the disabled state Toggle
                // gives this button.
                if (!mainWindow.isUpdating)
                {
                    try
                    {
                        using (var fbd = new FolderBrowserDialog())
                        {
                            // The dialog opens at the folder that is currently saved.
                            fbd.SelectedPath = Settings.Default.GamePath;
                            DialogResult result = fbd.ShowDialog();
                            // Cancel or an empty selection leaves both the setting and
                            // launcher.txt unchanged.
                            if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                            {
                                // Stored with a trailing backslash, for example C:\Games\Synolia
                                // becomes C:\Games\Synolia\.
                                Settings.Default.GamePath = fbd.SelectedPath + "\\";
                                Settings.Default.Save();

                                // The same path is mirrored to launcher.txt. If the Synolia
                                // folder under LocalApplicationData does not exist, this write
                                // throws and the catch below handles it.
                                File.WriteAllText(Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia", "launcher.txt")), fbd.SelectedPath + "\\");
                                return;
                            }
                        }
                    }
                    catch
                    {
                        // Any failure in the dialog, the save or the file write ends here with a
                        // generic popup and a debug log line; if the launcher.txt write failed,
                        // GamePath has already been saved.
                        Extensions.ShowPopup(Settings.Default.AppName, "Crash exception handler", System.Windows.Application.Current.MainWindow);
                        Logger.Debug($"btnLocateGame_Click - Crash exception handler");
                    }
                }
            }
        }
        private void btnInterfaceLanguage_Click(object sender, RoutedEventArgs e)
        {
            var mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
            {
                // ShowDialog is modal, so this handler returns only after the language window
                // closes; the next Toggle then retranslates the labels.
                mainWindow.TogglePopupGameMoreOptions(true);
                LanguagesWindow languagesWindow = new LanguagesWindow(System.Windows.Application.Current.MainWindow);
                languagesWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Reinstall Game
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void btnReinstallGame_Click(object sender, RoutedEventArgs e)
        {
            var launcher = System.Windows.Application.Current.MainWindow as MainWindow;
            if (launcher != null)
            {
                // The dialog sits on the main window's grid at z-index 10000 and acts only through
                // OnConfirmationChanged; a declined answer does nothing here.
                Simple_Confirmation_Dialog confirmation = new Simple_Confirmation_Dialog("Are you sure?", "You really want reinstall game?");
                confirmation.ClipToBounds = true;
                System.Windows.Controls.Panel.SetZIndex(confirmation, 10000);
                confirmation.OnConfirmationChanged += async (os, be) =>
                {
                    // Get if confirm is accepted
                    if (confirmation.IsConfirmed)
                    {
                        // Synolia Version txt
                        string synoliaTXTPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\synolia.txt");
                        // Each of the five state files is deleted only if present; the game folder
                        // itself is not touched.
                        if (File.Exists(synoliaTXTPath))
                        {
                            File.Delete(synoliaTXTPath);
                        }

                        // Synolia Download Version txt
                        string synoliaDownloadTXTPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\download.txt");
                        if (File.Exists(synoliaDownloadTXTPath))
                        {
                            File.Delete(synoliaDownloadTXTPath);
                        }

                        // Synolia download index txt
                        string synoliaDownloadIndexTXTPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\downloadIndex.txt");
                        if (File.Exists(synoliaDownloadIndexTXTPath))
                        {
                            File.Delete(synoliaDownloadIndexTXTPath);
                        }

                        // Game txt file
                        string synoliaGameTXTPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\game.txt");
                        if (File.Exists(synoliaGameTXTPath))
                        {
                            File.Delete(synoliaGameTXTPath);
                        }

                        // Launcher txt file
                        string evtaVelPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\launcher.txt");
                        if (File.Exists(evtaVelPath))
                        {
                            File.Delete(evtaVelPath);
                        }
                        
                        // With the state files gone, the main window shows only an enabled Install
                        // button, while Play and Update are disabled and collapsed.
                        launcher.btnInstall.IsEnabled = true;
                        launcher.btnPlay.IsEnabled = false;
                        launcher.btnUpdate.IsEnabled = false;
                        launcher.btnInstall.Visibility = System.Windows.Visibility.Visible;
                        launcher.btnPlay.Visibility = System.Windows.Visibility.Collapsed;
                        launcher.btnUpdate.Visibility = System.Windows.Visibility.Collapsed;
                        launcher.TogglePopupGameMoreOptions(true);



                        return;
                    }
                };
                // The dialog is only added here; the handler above does the work once the user
                // answers.
                launcher.mainGrid.Children.Add(confirmation);
            }
        }

        private void btnDisplayLogs_Click(object sender, RoutedEventArgs e)
        {
            // Opens the log through the shell, so the default program for .log files shows it;
            // nothing happens when the file does not exist.
            string logFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\EvtaVel.log");
            if (File.Exists(logFilePath))
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo
                {
                    FileName = logFilePath,
                    UseShellExecute = true
                });
            }
        }
    }
}
