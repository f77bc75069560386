/*
 * Runs the launcher's main window. It builds the API query addresses and the signed-in account
 * from the login JSON, then chooses one of three game buttons (Install, Update, Play) from small
 * text files kept in a folder under the local application data directory. The install-state file
 * is absent, or holds PRE-INSTALL or INSTALL. A stored game version is compared with the server's
 * to offer Update, and an index file lets the full data download resume at the next unfinished
 * file. Each download run uses a fresh GameUpdater whose progress and completion events start the
 * next step, and background tasks hand their results back to the UI thread through the Dispatcher.
 * Navigation works by disabling the pressed button, which also marks the page to reload when the
 * language changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvtaVel.Elements.Buttons;
using EvtaVel.Elements.Popups;
using EvtaVel.Library;
using EvtaVel.Logic;
using EvtaVel.Patcher;
using EvtaVel.Translator;
using EvtaVel.Utils;
using Newtonsoft.Json.Linq;
using System.Windows.Controls.Primitives;
using System.Threading.Tasks;
using EvtaVel.Config;
using EvtaVel.Pages;
using System.ComponentModel;
using Microsoft.Toolkit.Uwp.Notifications;
using EvtaVel.Dialogs;

namespace EvtaVel
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        private readonly WebClient _web;
        private readonly WebClientFactory _webClientFactory;
        private readonly LauncherLogic _launcher;
        /// <summary>
        /// Not readonly: the constructor assigns it from GetCulture's result, and GetCulture's
        /// catch may assign it first. ReloadLanguages later switches its culture in place rather
        /// than replacing it.
        /// </summary>
        private TranslatorMgr _translator;
        /// <summary>
        /// Query URLs built once in the constructor; the blocking version, background and
        /// load-balancer lookups all read from here.
        /// </summary>
        private readonly AddressSet _addressSet;
        private readonly IpPortConfig _mySqlConfig;
        private readonly IpPortConfig _worldConfig;
        private readonly User _account;

        private readonly string architecture;
        private bool waitDownload = false;
        /// <summary>
        /// Set to true when any download run begins and back to false when it finishes or fails. It
        /// is public, so other classes can read it.
        /// </summary>
        public bool isUpdating = false;
        /// <summary>
        /// First line holds the chosen game folder with a trailing backslash. PrepareToInstall
        /// writes it, and startup, VerifyGameUpdate, LaunchGame and the updater start all read it
        /// back, where it wins over the saved GamePath setting.
        /// </summary>
        private string confLauncher = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\launcher.txt";
        /// <summary>
        /// First line holds the launcher's version string, seeded from the assembly version on
        /// first run and compared with the server value in VerifyUpdateLauncher.
        /// </summary>
        private string confUpdater = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\updater.txt";
        /// <summary>
        /// First line holds the game version last installed from the server; GetUpdaterWow offers
        /// an update whenever it differs from the server's current value.
        /// </summary>
        private string confGame = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\game.txt";
        /// <summary>
        /// Receives the launcher's working directory just before the updater executable is fetched.
        /// </summary>
        private string confDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\folder.txt";
        /// <summary>
        /// First line holds a culture name such as en-US; GetCulture, startup and GetUpdaterWow
        /// read it.
        /// </summary>
        private string confLangue = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\langue.txt";
        /// <summary>
        /// Install state: a missing file means nothing installed, PRE-INSTALL means the base
        /// download is done but the full data set is not, and INSTALL means ready to play.
        /// </summary>
        private string isInstall = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\synolia.txt";
        /// <summary>
        /// Its first line, when present, preloads downloadType at startup, so an install can
        /// continue without the client-choice dialog.
        /// </summary>
        private string confDownload = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\download.txt";
        /// <summary>
        /// Zero-based index of the next data file in the full download; each finished file advances
        /// it by one, so a restart resumes from there.
        /// </summary>
        private string confIndexDownload = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\downloadIndex.txt";
        /// <summary>
        /// Highest notification id already shown as a toast, so the same notification is not shown
        /// twice.
        /// </summary>
        private string confIndexNotification = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\notification.txt";
        private string MESSAGE_ERROR = "\n\nA problem occurred during loading. \nTry restarting the launcher , if the problem persists, thank you contact us \nThe code can help us fix the problem:";
        /// <summary>
        /// Culture name currently in use; it starts as en-US and is replaced from the language file
        /// or by ReloadLanguages.
        /// </summary>
        private string langue = "en-US";
        /// <summary>
        /// Either FULL or MINIMAL once the user has chosen a client. An empty value means no choice
        /// was made, and any other value stops the data download before anything is queued.
        /// </summary>
        private string downloadType = "";
        /// <summary>
        /// Replaced with a new instance at the start of every download run; the progress handler
        /// reads its totals, so it must always point at the run in progress.
        /// </summary>
        private Library.GameUpdater gameUpdater = new Library.GameUpdater();

        [System.Runtime.InteropServices.DllImport("User32", EntryPoint = "ShowWindow")]
        private static extern int ShowWindow(int hwnd, int nCmdShow);

        [DllImport("User32")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        #region Initialize all

        /// <summary>
        /// Expects UserInfo to carry id, email, name, shop and vote. A missing key makes the
        /// JObject indexer return null and the following ToString call throw, and a non-numeric id
        /// makes int.Parse throw.
        /// </summary>
        public MainWindow(JObject UserInfo)
        {
            Logger.Log("Launcher Started");
            InitializeComponent();
            Closed += Window_Closed;

            // Initialize WebClient
            _webClientFactory = new WebClientFactory();
            _web = _webClientFactory.Create();

            // Initialize classes
            AddressSet addressSet = new AddressSet
            {
                OnlinePlayers = string.Format(Properties.Settings.Default.api_url + "?skey={0}&get_online", Properties.Settings.Default.skey_api),
                ServerPatchFile = Properties.Settings.Default.patchlist,
                ServerFilesRoot = Properties.Settings.Default.new_files,
                ServerLauncherFile = Properties.Settings.Default.launcher_check,
                LoadBannerNews = Properties.Settings.Default.api_url + "?skey=" + Properties.Settings.Default.skey_api + "&get_launcher_news",
                Realmlist = Properties.Settings.Default.api_url + "?skey=" + Properties.Settings.Default.skey_api + "&get_realmlist",
                BackgroundLauncher = Properties.Settings.Default.api_url + "?skey=" + Properties.Settings.Default.skey_api + "&get_launcher_background",
                UpdaterGameVersion = Properties.Settings.Default.api_url + "?skey=" + Properties.Settings.Default.skey_api + "&get_version",
                UpdaterLauncherVersion = Properties.Settings.Default.api_url + "?skey=" + Properties.Settings.Default.skey_api + "&get_version_launcher",
                LoadBalancerServer = Properties.Settings.Default.api_url + "?skey=" + Properties.Settings.Default.skey_api + "&get_load_balancer"
            };
            // Account fields are copied as strings; only the id is converted to a number further
            // down.
            User account = new User
            {
                Id = UserInfo["id"].ToString(),
                Email = UserInfo["email"].ToString(),
                Name = UserInfo["name"].ToString(),
                Shop = UserInfo["shop"].ToString(),
                Vote = UserInfo["vote"].ToString()
            };
            _account = account;
            _addressSet = addressSet;

            // The translator has to exist before TranslateWpfFields runs; GetCulture falls back to
            // the saved interface language if the language file is missing or unreadable.
            _translator = new TranslatorMgr(GetCulture());
            // Home starts disabled, so it is marked as the current page in the same way
            // btnNav_Click marks a pressed button.
            lsButtonHome.IsEnabled = false;
            TranslateWpfFields();

            // Initialize Vars
            Vars.AccountId = int.Parse(_account.Id);
            // Vars must be filled before InitializeLauncher and LoadAccountInfo, because both send
            // Vars.AccountId to the API.
            Vars.AccountEmail = _account.Email;

            // Launcher
            architecture = String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")) ? "32" : "64";
            // Runs before the window is shown, so its language dialog and any error popups appear
            // first. On success it reports status 1 (online) for this account.
            InitializeLauncher();
            // async void: the constructor returns before the account request completes, and any
            // failure is shown by the method's own popup.
            LoadAccountInfo();
        }
        /// <summary>
        /// Reports status 0 (offline) and then kills any running game processes. UpdateStatus is
        /// not awaited, so its request is only started here.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {

            UpdateStatus(0);
            this.KillAllWowProcess();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // FadeIn is started first; GetLauncherBackground then fetches the background link with
            // a blocking download on the UI thread.
            Animations.FadeIn(this, 300);
            GetLauncherBackground();
            // Starts the self-repeating notification poll.
            StartNotificationScheduler();
        }

        /// <summary>
        /// Uses the first line of the language file as the culture name, otherwise the saved
        /// InterfaceLang setting. Any exception (empty file, unknown culture name) falls back to
        /// the setting and shows error 200, worded by a fresh TranslatorMgr because this can run
        /// before _translator is assigned.
        /// </summary>
        public CultureInfo GetCulture()
        {
            CultureInfo culture = null;
            try
            {
               if (File.Exists(confLangue))
                {
                    culture = new CultureInfo(File.ReadAllLines(confLangue)[0]);
                } else {
                    culture = new CultureInfo(Properties.Settings.Default.InterfaceLang);
                }
            }
            catch
            {
                culture = new CultureInfo(Properties.Settings.Default.InterfaceLang);
                _translator = new TranslatorMgr(culture);
                string msgError = "### Error 200 ###\n" + _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_200);
                Logger.Error("### Error 200 ### - " + _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_200));
                Extensions.ShowPopup(Properties.Settings.Default.AppName, msgError, Application.Current.MainWindow);
            }

            return culture;
        }

        /// <summary>
        /// Re-reads every fixed label from _translator; ReloadLanguages calls it again after
        /// switching culture.
        /// </summary>
        private void TranslateWpfFields()
        {
            // Left side menu
            lsButtonHome.DisplayText = _translator.GetTranslate(TranslatorMgr.TranslateIds.HOME);
            lsButtonAccount.DisplayText = _translator.GetTranslate(TranslatorMgr.TranslateIds.ACCOUNT);
            lsButtonShop.DisplayText = _translator.GetTranslate(TranslatorMgr.TranslateIds.SHOP);
            lsButtonVote.DisplayText = _translator.GetTranslate(TranslatorMgr.TranslateIds.VOTE);
            lsButtonForums.DisplayText = _translator.GetTranslate(TranslatorMgr.TranslateIds.FORUM);
            lsButtonAddons.DisplayText = _translator.GetTranslate(TranslatorMgr.TranslateIds.ADDONS);
            lsButtonLadderboard.DisplayText = _translator.GetTranslate(TranslatorMgr.TranslateIds.LADDERBOARD);
            lsButtonFAQ.DisplayText = _translator.GetTranslate(TranslatorMgr.TranslateIds.FAQ);

            // Top nav menu
            btnNavHome.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.HOME);
            btnNavNews.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.NEWS);
            btnNavEvents.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.EVENTS);
            btnNavDiscord.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.DISCORD);
            btnNavChangelog.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.CHANGELOG);

            // Game button
            btnPlay.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.PLAY_BUTTON);
            btnUpdate.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.UPDATE_BUTTON);
            btnInstall.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.INSTALL_BUTTON);
        }

        /// <summary>
        /// Startup sequence: seed the updater version, restore the download type, choose the game
        /// button, ask for a language if none is stored, sync the game folder, then report online.
        /// An exception at any step skips the remaining steps, including the status report, and
        /// shows error 250.
        /// </summary>
        private void InitializeLauncher()
        {
            Logger.Log("InitializeLauncher");
            try
            {
                // check updater version
                if (!File.Exists(confUpdater))
                {
                    // On first run the running assembly's version becomes the stored updater
                    // version, giving VerifyUpdateLauncher something to compare with the server.
                    Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                    string updaterVersion = ver.ToString();
                    using (StreamWriter writer = new StreamWriter(confUpdater))
                    {
                        writer.Write(updaterVersion);
                    }
                }

                // verify download 
                if (File.Exists(confDownload))
                {
                    string[] downloadTxt = File.ReadAllLines(confDownload);
                    downloadType = downloadTxt[0];
                }

                // check client status installation
                if (!File.Exists(isInstall))
                {
                    // No install file means nothing has been installed yet.
                    ActiveInstallButton();
                }
                else if (File.ReadAllLines(isInstall)[0] == "PRE-INSTALL")
                {
                    // PRE-INSTALL keeps Install visible, and btnInstall_Click then resumes the
                    // full data download instead of starting over.
                    ActiveInstallButton();
                }
                else if (VerifyGameUpdate())
                {
                    // VerifyGameUpdate only runs once an install file exists; when it reports an
                    // update it has already deleted the old .dat file, so Update is the only way
                    // forward.
                    ActiveUpdateButton();
                }
                else
                {
                    ActivePlayButton();
                }

                // check language
                if (!File.Exists(confLangue))
                {
                    // If the language file exists once this window has been constructed, its first
                    // line is used without showing the dialog; otherwise the dialog is shown
                    // modally.
                    LanguagesWindow languagesWindow = new LanguagesWindow(this);
                    if (File.Exists(confLangue))
                    {
                        string[] langueTxt = File.ReadAllLines(confLangue);
                        string lang = langueTxt[0];
                        langue = lang;
                    }
                    else
                    {
                        languagesWindow.ShowDialog();
                    }
                }

                // check folder
                if (File.Exists(confLauncher))
                {
                    // The folder stored in confLauncher wins over the saved setting, and the
                    // setting is saved only when the two differ.
                    string[] gamePosition = File.ReadAllLines(confLauncher);
                    string gameFolder = gamePosition[0];
                    if (Properties.Settings.Default.GamePath != gameFolder)
                    {
                        Properties.Settings.Default.GamePath = gameFolder;
                        Properties.Settings.Default.Save();
                    }
                }

                // installed, but its folder is gone
                if (File.Exists(isInstall) && !Directory.Exists(Properties.Settings.Default.GamePath))
                {
                    // An install file pointing at a folder that no longer exists shows the
                    // game-path request panel.
                    gamePathRequest.Show();
                }

                // 1 marks the account online; Window_Closed and logout send 0.
                UpdateStatus(1);
            }
            catch
            {
                // Reached on any exception in the steps above.
                string msgError = "### Error 250 ###";
                Logger.Error(msgError);
                Extensions.ShowPopup(Properties.Settings.Default.AppName, msgError, Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Kills every process returned for that name. It runs when the window closes and when
        /// patching fails.
        /// </summary>
        public void KillAllWowProcess()
        {
            //Kill any wow process we have
            foreach (Process process in Process.GetProcessesByName("Synolia.dat"))
            {
                process.Kill();
            }
        }
        #endregion Initialize all

        #region background and Media Elements
        /// <summary>
        /// Fetches a link with a blocking download. An empty reply, or one containing "error",
        /// keeps the bundled default image. A reply containing http starts an asynchronous image
        /// download and sets the default right away; ImageDownloadCompleted replaces it when the
        /// bytes arrive.
        /// </summary>
        public void GetLauncherBackground()
        {
            // get url from launcher
            WebClient webc = new WebClient();
            string stringLink = webc.DownloadString(_addressSet.BackgroundLauncher);

            if (stringLink == "" || stringLink == null || stringLink.Contains("error"))
            {
                SetBackgroundLocal("fond-d.png");
            }
            else
            {
                if (stringLink.Contains("http"))
                {
                    GetImageUrl(stringLink);
                    SetBackgroundLocal("fond-d.png");
                }
                else
                {
                    // if url not exists default picture
                    SetBackgroundLocal("fond-d.png");
                }
            }
        }

        /// <summary>
        /// Only errors thrown while starting the download (for example a malformed URI) reach this
        /// catch and show error 152. Failures reported later by the completion event are dropped by
        /// the handler.
        /// </summary>
        private void GetImageUrl(string url)
        {
            try
            {
                WebClient client = new WebClient();
                client.DownloadDataCompleted += ImageDownloadCompleted;
                client.DownloadDataAsync(new Uri(url));
            }
            catch
            {
                string msgError = "### Error 152 ###";
                Logger.Error(msgError);
                Extensions.ShowPopup(Properties.Settings.Default.AppName, msgError, Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Only a completed, uncancelled download replaces the background; otherwise the default
        /// image set earlier stays.
        /// </summary>
        private void ImageDownloadCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                BitmapImage image = new BitmapImage();
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(e.Result))
                {
                    image.BeginInit();
                    // OnLoad makes the bitmap decode during EndInit, so it stays usable after the
                    // using block disposes the memory stream.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = stream;
                    image.EndInit();
                }
                SetBackgroundUrl(image);
            }
        }

        private void SetBackgroundLocal(string url)
        {
            ImageBrush background = new ImageBrush { Stretch = Stretch.UniformToFill };
            // Builds a relative resource path under Assets; for example fond-d.png becomes
            // /EvtaVel;component/Assets/fond-d.png.
            background.SetImageBrushSource("/EvtaVel;component/Assets/" + url, UriKind.Relative);
            backgroundBorder.Background = background;
        }

        private void SetBackgroundUrl(BitmapImage imageLocal)
        {
            backgroundBorder.Background = new ImageBrush(imageLocal) { Stretch = Stretch.UniformToFill };
        }

        /// <summary>
        /// Requests the account JSON for this id and interface language, stores the fields in Vars
        /// and fills the header. A missing key, bad JSON or a network failure lands in the catch
        /// and shows a single popup.
        /// </summary>
        private async void LoadAccountInfo()
        {
            Logger.Log("LoadAccountInfo");
            try
            {
                // The lang parameter comes from the saved setting; ReloadLanguages saves the new
                // locale before calling this method, so the returned text follows the switch.
                string request = string.Format(Properties.Settings.Default.api_url + "?skey={0}&get_account_info&accountId={1}&lang={2}",
                 Properties.Settings.Default.skey_api, Vars.AccountId, Properties.Settings.Default.InterfaceLang);
                string jsonAccountInfo = await new WebClient().DownloadStringTaskAsync(request);
                JObject account_info = JObject.Parse(jsonAccountInfo);
                Vars.AccountName = account_info["account_name"].ToString();
                Vars.LastIP = account_info["last_ip"].ToString();
                Vars.LastLogin = account_info["last_login"].ToString();
                Vars.AccountStatus = account_info["account_status"].ToString();
                Vars.AccountBanDate = account_info["account_ban_date"].ToString();
                Vars.AccountUnbanDate = account_info["account_unban_date"].ToString();
                Vars.AccountBanReason = account_info["account_ban_reason"].ToString();
                Vars.AccountBannedBy = account_info["account_banned_by"].ToString();
                Vars.RankName = account_info["rank_name"].ToString();

                usernameHolder.Text = Vars.AccountName;
                // rank_color is read as six hex digits, RRGGBB. For example FF8800 gives red 255,
                // green 136 and blue 0. A shorter string makes Substring throw, which lands in the
                // catch.
                rankHolder.Text = Vars.RankName;
                // update with userColorRank value
                rankHolder.Foreground = new SolidColorBrush(Color.FromRgb(
                    Convert.ToByte(account_info["rank_color"].ToString().Substring(0, 2), 16),
                    Convert.ToByte(account_info["rank_color"].ToString().Substring(2, 2), 16),
                    Convert.ToByte(account_info["rank_color"].ToString().Substring(4, 2), 16))
                    );
                donatePointsHolder.Text = account_info["synolia_points"].ToString();
                votePointsHolder.Text = account_info["vote_points"].ToString();

                // An empty avatar_url shows the bundled default avatar; anything else is loaded as
                // an absolute URL.
                if (account_info["avatar_url"].ToString().Length == 0)
                {
                    Extensions.SetImageBrushSource(avatarHolder, "/EvtaVel;component/Assets/default_avatar.jpg", UriKind.Relative);
                }
                else
                {
                    Extensions.SetImageBrushSource(avatarHolder, account_info["avatar_url"].ToString(), UriKind.Absolute);
                }
            }
            catch
            {
                string msgError = "Failed to load account info";
                Logger.Error("LoadAccountInfo - " + msgError);
                Extensions.ShowPopup(Properties.Settings.Default.AppName, msgError, Application.Current.MainWindow);
            }
        }
        #endregion

        #region Common methods UI
        /// <summary>
        /// With hide set, it toggles only while the fog is visible, so that call can close the
        /// popup but never open it. Without hide, the popup and the fog always flip together.
        /// </summary>
        public void TogglePopupGameMoreOptions(bool hide = false)
        {
            if (hide)
            {
                if (darknessFog.Visibility == Visibility.Visible)
                {
                    gameMoreOptions.Toggle();
                    darknessFog.Toggle();
                }
            }
            else
            {
                gameMoreOptions.Toggle();
                darknessFog.Toggle();
            }
        }

        /// <summary>
        /// Re-enables every Button child of both menu panels, so the next click can disable just
        /// its own button; children of other types are skipped.
        /// </summary>
        private void EnableAllMenuButtons()
        {
            foreach (var item in spNavButtons.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    button.IsEnabled = true;
                }
            }
            foreach (var item in spLeftMenu.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    button.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Unloads every page, whichever one is visible. Callers await this, so a new page's Load
        /// starts only after the 350 ms delay.
        /// </summary>
        private async Task UnloadPages()
        {
            pageHome.Unload();
            pageNews.Unload();
            pageAccountInventory.Unload();
            pageEvents.Unload();
            pageDiscord.Unload();
            pageChangelogs.Unload();
            pageAccountInfo.Unload();
            pageShop.Unload();
            pageFaq.Unload();
            pageAddons.Unload();
            pageVote.Unload();
            pageLadderboard.Unload();

            await Task.Delay(350);
        }

        /// <summary>
        /// Sends the escaped image URL to the API; only a reply of exactly OK shows the new image,
        /// and any other reply shows the default avatar. EscapeDataString keeps characters such as
        /// &amp; or ? in the URL from breaking the query string.
        /// </summary>
        private async void UpdateUserAvatar(string image_url)
        {
            Logger.Log("UpdateUserAvatar");
            try
            {
                string request = string.Format(Properties.Settings.Default.api_url + "?skey={0}&update_avatar&avatar={1}&accountId={2}",
                 Properties.Settings.Default.skey_api, Uri.EscapeDataString(image_url), Vars.AccountId);
                string result = await new WebClient().DownloadStringTaskAsync(request);
                if (result == "OK") {
                    Extensions.SetImageBrushSource(avatarHolder, image_url, UriKind.Absolute);
                } else {
                    Extensions.SetImageBrushSource(avatarHolder, "/EvtaVel;component/Assets/default_avatar.jpg", UriKind.Relative);
                }
            }
            catch
            {
                string msgError = "Update avatar failed";
                Logger.Error("UpdateUserAvatar - " + msgError);
                Extensions.ShowPopup(Properties.Settings.Default.AppName, msgError, Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Saves the locale, maps it onto the translator's culture and redraws the labels, then
        /// reloads the current page and the account info. An unknown locale such as it-IT falls
        /// back to English.
        /// </summary>
        public async void ReloadLanguages(string locale)
        {
            Properties.Settings.Default.InterfaceLang = locale;
            Properties.Settings.Default.Save();

            switch (locale)
            {
                case "en-US":
                    _translator._currentCulture = TranslatorMgr.CultureType.LANG_EN;
                    break;
                case "fr-FR":
                    _translator._currentCulture = TranslatorMgr.CultureType.LANG_FR;
                    break;
                case "es-ES":
                    _translator._currentCulture = TranslatorMgr.CultureType.LANG_ES;
                    break;
                case "de-DE":
                    _translator._currentCulture = TranslatorMgr.CultureType.LANG_DE;
                    break;
                case "ru-RU":
                    _translator._currentCulture = TranslatorMgr.CultureType.LANG_RU;
                    break;
                case "pt-PT":
                    _translator._currentCulture = TranslatorMgr.CultureType.LANG_PT;
                    break;
                case "pl-PL":
                    _translator._currentCulture = TranslatorMgr.CultureType.LANG_PL;
                    break;
                case "sr-SR":
                    _translator._currentCulture = TranslatorMgr.CultureType.LANG_SR;
                    break;
                default:
                    _translator._currentCulture = TranslatorMgr.CultureType.LANG_EN;
                    break;
            }
            // The field is updated too, so it stays in step with the translator's culture.
            langue = locale;
            TranslateWpfFields();

            // Awaited so that the reloads below start only after every page has been unloaded.
            await UnloadPages();

            // A disabled button marks the page currently shown, because btnNav_Click disables the
            // pressed button. After News was clicked, for example, only pageNews is loaded again
            // here.
            if (!btnNavNews.IsEnabled)
                pageNews.Load();
            if (!btnNavEvents.IsEnabled)
                pageEvents.Load();
            if (!btnNavDiscord.IsEnabled)
                pageDiscord.Load();
            if (!btnNavChangelog.IsEnabled)
                pageChangelogs.Load();

            if (!lsButtonHome.IsEnabled)
                pageHome.Load();
            if (!lsButtonAccount.IsEnabled)
                pageAccountInfo.Load();
            if (!lsButtonShop.IsEnabled)
                pageShop.Load();
            if (!lsButtonVote.IsEnabled)
                pageVote.Load();
            if (!lsButtonAddons.IsEnabled)
                pageAddons.Load();
            if (!lsButtonLadderboard.IsEnabled)
                pageLadderboard.Load();
            if (!lsButtonFAQ.IsEnabled)
                pageFaq.Load();

            // Fetches the account info again so that server-side text comes back in the new
            // language.
            LoadAccountInfo();
        }
        #endregion Common methods UI

        #region Game functions

        /// <summary>
        /// Takes the drive root from the path: D:\Games\Client gives D:\. It then finds the ready
        /// drive with that name. A path with no backslash makes IndexOf return -1 and Substring
        /// throw.
        /// </summary>
        public bool CheckFreeDiskSpaceForGame(string location)
        {
            string driveLetter = location.Substring(0, location.IndexOf("\\")) + "\\";
            long FreeSpaceInGb = 0;
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            foreach (DriveInfo d in allDrives)
            {
                if (d.IsReady && d.Name == driveLetter)
                {
                    // Integer division by 1,000,000,000 truncates, so 99,900,000,000 free bytes
                    // count as 99 and fail the check below.
                    FreeSpaceInGb = d.TotalFreeSpace / 1000000000;
                }
            }

            // If no ready drive matches, the free space stays 0 and the result is false.
            return FreeSpaceInGb >= 100;
        }

        private string GetLoadBalancerServer()
        {
            WebClient webc = new WebClient();
            string stringLink = webc.DownloadString(_addressSet.LoadBalancerServer);
            string loadBalancerServer = "http://" + stringLink + "/api/Launcher/game/";
            return loadBalancerServer;
        }

        /// <summary>
        /// Stores the client type that PrepareToInstall checks once the client-choice dialog
        /// closes.
        /// </summary>
        public void SetClientChoice(string type)
        {
            downloadType = type;
        }

        /// <summary>
        /// Install flow: choose a client type, pick a folder, check for 100 GB free, store the
        /// folder, create _retail_\WTF, fetch Config.wtf, and then either start the launcher update
        /// or the game download.
        /// </summary>
        private async void PrepareToInstall()
        {
            Logger.Log("PrepareToInstall");
            ChooseClientWindow chooseClientWindow = new ChooseClientWindow(this, _translator);
            chooseClientWindow.ShowDialog();

            // If no client type was chosen, stop before anything is written.
            if (downloadType.Length == 0)
            {
                return;
            }

            try
            {
                using (var fbd = new System.Windows.Forms.FolderBrowserDialog())
                {
                    // Selected path
                    fbd.SelectedPath = Properties.Settings.Default.GamePath;

                    System.Windows.Forms.DialogResult result = fbd.ShowDialog();
                    // Cancelling the dialog or choosing a blank path ends the method without
                    // changes.
                    if (result == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                    {
                        // Checked before any file or setting is written, so a full disk leaves the
                        // earlier folder choice untouched.
                        bool diskHasSpace = CheckFreeDiskSpaceForGame(fbd.SelectedPath);
                        if (!diskHasSpace)
                        {
                            string errorDriveSpace = _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_INSUFFISANT_SPACE);
                            Logger.Log(errorDriveSpace);
                            Extensions.ShowPopup(Properties.Settings.Default.AppName, errorDriveSpace, Application.Current.MainWindow);
                            return;
                        }
                        // A drive root such as D:\ (3 characters) gets a subfolder name appended,
                        // so the game never installs directly into the root. A backslash is then
                        // added when the path is stored, so GamePath always ends with one.
                        if (fbd.SelectedPath.Length <= 3) {
                            fbd.SelectedPath = fbd.SelectedPath + "Synolia";
                        }
                        File.WriteAllText(confLauncher, fbd.SelectedPath + "\\");
                        Properties.Settings.Default.GamePath = fbd.SelectedPath + "\\";
                        Properties.Settings.Default.Save();

                        // Disabled to block a second install while this one runs; the failure
                        // paths of the later steps enable it again.
                        btnInstall.IsEnabled = false;
                        if (!Directory.Exists(Properties.Settings.Default.GamePath + "_retail_"))
                        {
                            Directory.CreateDirectory(Properties.Settings.Default.GamePath + "_retail_");
                        }

                        if (!Directory.Exists(Properties.Settings.Default.GamePath + "_retail_/WTF"))
                        {
                            Directory.CreateDirectory(Properties.Settings.Default.GamePath + "_retail_/WTF");
                        }

                        // Downlad configWTF file
                        await Task.Run(() =>
                        {
                            // Runs on a pool thread because both the load-balancer lookup and the
                            // file download block. The config variant follows the saved interface
                            // language, and any language without its own file uses the US file.
                            string pathConfig = Properties.Settings.Default.GamePath + "_retail_\\WTF\\Config.wtf";
                            var conUrl = "";
                            switch (Properties.Settings.Default.InterfaceLang)
                            {
                                case "en-US":
                                    conUrl = GetLoadBalancerServer() + "WTF\\Config-US.wtf";
                                    break;
                                case "fr-FR":
                                    conUrl = GetLoadBalancerServer() + "WTF\\Config-FR.wtf";
                                    break;
                                case "es-ES":
                                    conUrl = GetLoadBalancerServer() + "WTF\\Config-ES.wtf";
                                    break;
                                case "de-DE":
                                    conUrl = GetLoadBalancerServer() + "WTF\\Config-DE.wtf";
                                    break;
                                case "ru-RU":
                                    conUrl = GetLoadBalancerServer() + "WTF\\Config-RU.wtf";
                                    break;
                                case "pt-PT":
                                    conUrl = GetLoadBalancerServer() + "WTF\\Config-PT.wtf";
                                    break;
                                default:
                                    conUrl = GetLoadBalancerServer() + "WTF\\Config-US.wtf";
                                    break;
                            }
                            FileDownload fileDownload = new FileDownload(conUrl, pathConfig, 2048);
                            fileDownload.Start();
                        });

                        // When the launcher's updater needs replacing, that download runs and the
                        // launcher exits afterwards, so the game download starts only when no
                        // updater update is pending.
                        if (!VerifyUpdateLauncher())
                        {
                            StartDownloadGame();
                        }
                    }
                }
            }
            catch
            {
                Logger.Error("PrepareToInstall - Crash exception handler");
                Extensions.ShowPopup(Properties.Settings.Default.AppName, "Crash exception handler", Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Compares the stored updater version with the server string; any difference, not only a
        /// newer version, triggers the update. Returns true when an updater download was started,
        /// which tells callers to skip their own action.
        /// </summary>
        private bool VerifyUpdateLauncher()
        {
            Logger.Log("VerifyLauncherUpdate");
            try
            {
                WebClient webc = new WebClient();
                string stringLink = webc.DownloadString(_addressSet.UpdaterLauncherVersion);

                // Reads the same file as confUpdater. A missing file throws, which lands in the
                // catch and returns false.
                string updaterVersion = File.ReadAllLines(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\updater.txt")[0];

                if (updaterVersion != stringLink)
                {
                    btnPlay.IsEnabled = false;
                    var fileName = "Updater.exe";
                    var path = Properties.Settings.Default.GamePath + fileName;
                    var url = Properties.Settings.Default.api_url_game + fileName;

                    // Saves the launcher's current directory to confDirectory before fetching the
                    // updater.
                    var confDirectoryPath = Directory.GetCurrentDirectory() + "\\";

                    File.WriteAllText(confDirectory, confDirectoryPath);

                    var client = new WebClient();
                    // When the download finishes, this handler starts the updater and ends the
                    // launcher.
                    client.DownloadFileCompleted += new AsyncCompletedEventHandler(UpdateLauncher_DownloadFileCompleted);
                    client.DownloadFileAsync(new Uri(url), path);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Returns false on failure, so callers go on as if no update were needed.
                Logger.Error("VerifyLauncherUpdate - Crash Exception handler");
                return false;
            }
        }

        /// <summary>
        /// Syncs GamePath from confLauncher and then asks GetUpdaterWow. Any exception shows error
        /// 153 and reports no update.
        /// </summary>
        private bool VerifyGameUpdate()
        {
            Logger.Log("VerifyGameUpdate");
            bool haveUpdate = false;
            try
            {
                // Get and verify actual game version
                string currentFileSynoliaDat = "Synolia.dat";
                string[] gamePosition = File.ReadAllLines(confLauncher);
                string gameFolder = gamePosition[0];

                if (Properties.Settings.Default.GamePath != gameFolder)
                {
                    Properties.Settings.Default.GamePath = gameFolder;
                    Properties.Settings.Default.Save();
                }

                string installationFolderName = Properties.Settings.Default.GamePath;
                if (GetUpdaterWow(_addressSet.UpdaterGameVersion, installationFolderName, currentFileSynoliaDat))
                {
                    haveUpdate = true;
                }
            }
            catch
            {
                string msgError = "### Error 153 ###";
                Logger.Error(msgError);
                Extensions.ShowPopup(Properties.Settings.Default.AppName, msgError, Application.Current.MainWindow);
            }

            return haveUpdate;
        }

        /// <summary>
        /// Needs both the version file and the install file; otherwise it returns false without
        /// contacting the server. On a version mismatch it deletes the old Updater.exe and .dat
        /// file, fetches a fresh Config.wtf for the stored language, and returns true.
        /// </summary>
        private bool GetUpdaterWow(string updaterVersion, string installationFolderName, string fileSynoliaDat)
        {
            Logger.Log("GetUpdaterWow");
            bool update = false;
            if (File.Exists(confGame) && File.Exists(isInstall))
            {
                WebClient webc = new WebClient();
                string stringLink = webc.DownloadString(updaterVersion);

                // Any difference between the stored and the server version counts as an update.
                if (File.ReadAllLines(confGame)[0] != stringLink)
                {
                    if (File.Exists(installationFolderName + "Updater.exe"))
                    {
                        File.Delete(installationFolderName + "Updater.exe");
                    }

                    // Deleting the .dat file makes CheckAllFiles fail until UpdateGameFiles
                    // downloads it again.
                    if (File.Exists(installationFolderName + "_retail_\\Synolia.dat"))
                    {
                        File.Delete(installationFolderName + "_retail_\\Synolia.dat");
                    }

                    // Downlad configWTF file
                    string conPath = installationFolderName + "_retail_\\WTF\\Config.wtf";
                    var conUrl = "";
                    // This local variable hides the field of the same name; its value comes from
                    // the language file, with en-US as the default.
                    var langue = "";
                    if (File.Exists(confLangue))
                    {

                        langue = File.ReadAllLines(confLangue)[0];
                    }
                    else
                    {
                        langue = "en-US";
                    }
                    switch (langue)
                    {
                        case "en-US":
                            conUrl = GetLoadBalancerServer() + "WTF/Config-US.wtf";
                            break;
                        case "fr-FR":
                            conUrl = GetLoadBalancerServer() + "WTF/Config-FR.wtf";
                            break;
                        case "es-ES":
                            conUrl = GetLoadBalancerServer() + "WTF/Config-ES.wtf";
                            break;
                        case "de-DE":
                            conUrl = GetLoadBalancerServer() + "WTF/Config-DE.wtf";
                            break;
                        case "ru-RU":
                            conUrl = GetLoadBalancerServer() + "WTF/Config-RU.wtf";
                            break;
                        case "pt-PT":
                            conUrl = GetLoadBalancerServer() + "WTF/Config-PT.wtf";
                            break;
                        default:
                            conUrl = GetLoadBalancerServer() + "WTF/Config-US.wtf";
                            break;
                    }
                    FileDownload fileDownload = new FileDownload(conUrl, conPath, 2048);
                    fileDownload.Start();
                    // true makes startup show the Update button.
                    update = true;
                }
            }

            return update;
        }

        #region Downloader
        /// <summary>
        /// Queues only the .dat file, with the size the server reports, and runs it through a fresh
        /// GameUpdater. Its completion handler records the new version and shows Play.
        /// </summary>
        public async Task UpdateGameFiles()
        {
            Logger.Log("UpdateGameFiles");
            try
            {
                isUpdating = true;
                gameUpdater = new Library.GameUpdater();

                spDownloadInfo.Visibility = Visibility.Visible;
                spDownloadInfoText.Text = "Preparing to update..";
                List<Library.DownloadFile> downloadFilesList = new List<Library.DownloadFile>();
                string request = string.Format(Properties.Settings.Default.api_url + "?skey={0}&get_dat_file_size",
                    Properties.Settings.Default.skey_api);
                string jsonResult = await new WebClient().DownloadStringTaskAsync(request);
                // The server must reply with a bare integer byte count; anything else makes
                // long.Parse throw and lands in the catch.
                long dataFilelength = long.Parse(jsonResult);
                downloadFilesList.Add(new Library.DownloadFile(Properties.Settings.Default.api_url_game + "Synolia.dat", "_retail_\\Synolia.dat", dataFilelength));

                spDownloadInfo.Visibility = Visibility.Hidden;
                spDownloadInfoText.Text = "";
                spDownloadDetails.Visibility = Visibility.Visible;

                // The list must be set before Start; progress then feeds the shared bar, and
                // completion finishes the update.
                await gameUpdater.SetDownloadList(downloadFilesList);
                gameUpdater.Start();
                gameUpdater.ProgressChangedEvent += OnGameUpdateProgressChanged;
                gameUpdater.CompletedEvent += DownloadUpdateGameFiles_CompletedEvent;
            }
            catch
            {
                // On failure the flag and the info panel are reset, and a translated connection
                // error is shown.
                isUpdating = false;
                spDownloadInfo.Visibility = Visibility.Hidden;
                Logger.Error("UpdateGameFiles - Crash Exception handler");
                Extensions.ShowPopup(Properties.Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_CONNEXION), Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Records the server's game version first, so a finished install is not flagged as
        /// outdated by GetUpdaterWow at the next start. If that fails, error 154 is shown, but the
        /// download still goes ahead.
        /// </summary>
        private async void StartDownloadGame()
        {
            isUpdating = true;
            Logger.Log("StartDownloadGame");
            try
            {
                WebClient webc = new WebClient();
                string stringLink = webc.DownloadString(_addressSet.UpdaterGameVersion);
                File.WriteAllText(confGame, stringLink);
            }
            catch
            {
                string msgError = "### Error 154 ###";
                Logger.Error(msgError);
                Extensions.ShowPopup(Properties.Settings.Default.AppName, msgError, Application.Current.MainWindow);
            }

            // PRE-INSTALL means only the chunked full data is still missing; every other state
            // starts with the base download.
            if (File.Exists(isInstall))
            {
                if (File.ReadAllLines(isInstall)[0] == "PRE-INSTALL")
                {
                    PrepareCompleteDownload();
                }
                else
                {
                    await DownloadPreDataFiles();
                }
            }
            else
            {
                await DownloadPreDataFiles();
            }
        }

        /// <summary>
        /// Queues the .dat file and, if the Data folder is missing, the zip that matches
        /// downloadType. Completion goes to DownloadPreDataFiles_CompletedEvent.
        /// </summary>
        public async Task DownloadPreDataFiles()
        {
            Logger.Log("DownloadPreDataFiles");
            try
            {
                isUpdating = true;
                gameUpdater = new Library.GameUpdater();

                spDownloadInfo.Visibility = Visibility.Visible;
                spDownloadInfoText.Text = "Preparing to download..";
                List<Library.DownloadFile> downloadFilesList = new List<Library.DownloadFile>();
                string requestDat = string.Format(Properties.Settings.Default.api_url + "?skey={0}&get_dat_file_size",
                    Properties.Settings.Default.skey_api);
                string jsonResultDat = await new WebClient().DownloadStringTaskAsync(requestDat);
                long dataFilelength = long.Parse(jsonResultDat);
                downloadFilesList.Add(new Library.DownloadFile(Properties.Settings.Default.api_url_game + "Synolia.dat", "_retail_\\Synolia.dat", dataFilelength));

                // An existing Data folder means only the .dat file is downloaded and no zip is
                // queued.
                if (!Directory.Exists(Properties.Settings.Default.GamePath + "Data"))
                {
                    if (downloadType == "FULL")
                    {
                        string requestFull = string.Format(Properties.Settings.Default.api_url + "?skey={0}&get_full_data_size",
                         Properties.Settings.Default.skey_api);
                        string jsonResultFull = await new WebClient().DownloadStringTaskAsync(requestFull);
                        long dataZipFilelength = long.Parse(jsonResultFull);

                        // Both variants are saved as data.zip, the archive that
                        // ExtractingDataFiles unpacks and deletes.
                        downloadFilesList.Add(new Library.DownloadFile(Properties.Settings.Default.api_url_game + "data-full.zip", "data.zip", dataZipFilelength));
                    }
                    else if (downloadType == "MINIMAL")
                    {
                        string requestMin = string.Format(Properties.Settings.Default.api_url + "?skey={0}&get_minimal_data_size",
                         Properties.Settings.Default.skey_api);
                        string jsonResultMin = await new WebClient().DownloadStringTaskAsync(requestMin);
                        long dataZipMinFilelength = long.Parse(jsonResultMin);

                        downloadFilesList.Add(new Library.DownloadFile(Properties.Settings.Default.api_url_game + "data-minimal.zip", "data.zip", dataZipMinFilelength));
                    }
                    else
                    {
                        // Any other downloadType returns here before any download starts.
                        return;
                    }
                } else {
                    Logger.Log("DownloadPreDataFiles - Client have alrealy data folder");
                }

                spDownloadInfo.Visibility = Visibility.Hidden;
                spDownloadInfoText.Text = "";
                spDownloadDetails.Visibility = Visibility.Visible;

                await gameUpdater.SetDownloadList(downloadFilesList);
                gameUpdater.Start();
                gameUpdater.ProgressChangedEvent += OnGameUpdateProgressChanged;
                gameUpdater.CompletedEvent += DownloadPreDataFiles_CompletedEvent;
            }
            catch
            {
                // A failed preparation enables Install again, so the user can retry.
                isUpdating = false;
                spDownloadInfo.Visibility = Visibility.Hidden;
                btnInstall.IsEnabled = true;
                Logger.Error("DownloadPreDataFiles - Crash Exception handler");
                Extensions.ShowPopup(Properties.Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_CONNEXION), Application.Current.MainWindow);
            }

        }
        /// <summary>
        /// Percent is (bytes from finished files plus bytes of the current file) divided by the
        /// total size. For example (500 MB + 250 MB) / 1000 MB gives 75.
        /// </summary>
        private void OnGameUpdateProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            downloadBar.Visibility = Visibility.Visible;
            downloadBar.Value = (long)((double)(gameUpdater.TotalSizeDownloaded + e.BytesReceived) / gameUpdater.TotalSizeToDownload * 100.0);
            dlTotalProgress.Text = downloadBar.Value.ToString() + "%";
            dlTotalDownloaded.Text = Extensions.SizeSuffix(gameUpdater.TotalSizeDownloaded + e.BytesReceived);
            dlTotalToDownload.Text = Extensions.SizeSuffix(gameUpdater.TotalSizeToDownload);
            // Speed is the current file's bytes in MiB divided by the stopwatch's elapsed seconds;
            // 52,428,800 bytes after 10 s shows 5.00 MB/s.
            dlSpeed.Text = $"{((double)e.BytesReceived / 1024d / 1024d / gameUpdater.SWSpeed.Elapsed.TotalSeconds):0.00} MB/s";
        }

        /// <summary>
        /// If the Data folder already existed, no zip was queued, so the method goes straight to
        /// the final step, which writes INSTALL. Otherwise it extracts the downloaded zip.
        /// </summary>
        private void DownloadPreDataFiles_CompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            Logger.Log("DownloadPreDataFiles - Done");
            downloadBar.Value = 100;
            spDownloadDetails.Visibility = Visibility.Hidden;

            if (Directory.Exists(Properties.Settings.Default.GamePath + "Data"))
            {
                DownloadDataFiles_CompletedEvent(this, null);
            }
            else
            {
                ExtractingDataFiles();
            }
        }

        /// <summary>
        /// A failed download shows a connection error and enables Play again. On success it starts
        /// the updater from the stored game folder and ends the launcher at once.
        /// </summary>
        private void UpdateLauncher_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Logger.Log("StartUpdater");
            if (e.Error != null)
            {
                Logger.Error("StartUpdater - " + e.Error.Message);
                Extensions.ShowPopup(Properties.Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_CONNEXION), Application.Current.MainWindow);
                btnPlay.IsEnabled = true;
                return;
            }
            // Same folder that VerifyUpdateLauncher downloaded into, since both come from the
            // stored game folder.
            string progPath = File.ReadAllLines(confLauncher)[0] + "\\Updater.exe";
            var process = new Process
            {
                StartInfo =
                {
                    FileName = progPath,
                    UseShellExecute = false
                }
            };
            process.Start();
            Environment.Exit(0);
        }

        /// <summary>
        /// Fetches the server version again with a blocking call and stores it, so the next startup
        /// finds the versions equal and shows Play.
        /// </summary>
        private void DownloadUpdateGameFiles_CompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            Logger.Log("DownloadUpdateGameFiles - Done");
            isUpdating = false;
            downloadBar.Value = 100;
            spDownloadDetails.Visibility = Visibility.Hidden;
            downloadBar.Visibility = Visibility.Hidden;
            WebClient webc = new WebClient();
            string stringLink = webc.DownloadString(_addressSet.UpdaterGameVersion);
            File.WriteAllText(confGame, stringLink);
            ActivePlayButton();
        }

        /// <summary>
        /// Extracts the downloaded zip into the game folder on a background task, then, back on the
        /// UI thread, deletes the zip and moves the install state on according to downloadType.
        /// </summary>
        private void ExtractingDataFiles()
        {
            Logger.Log("ExtractingDataFiles");
            string dataPath = Properties.Settings.Default.GamePath + "Data";
            string zipPath = dataPath + ".zip";

            spDownloadInfo.Visibility = Visibility.Visible;
            spDownloadInfoText.Text = "Extracting data in progress..";

            bool error = false;
            // The error flag is set inside the task and read in the continuation, which runs after
            // the task has finished.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (!Directory.Exists(dataPath))
                    {
                        Directory.CreateDirectory(dataPath);
                    }

                    Thread.Sleep(500);
                    // Unziping data
                    System.IO.Compression.ZipFile.ExtractToDirectory(zipPath, Properties.Settings.Default.GamePath);
                    // Wait for directory release\free\leaved alone
                    Thread.Sleep(500);
                    Logger.Log("ExtractingDataFiles - Done");
                }
                catch
                {
                    error = true;
                    Logger.Error("### Fatal Error 91 ###");
                }
            }).ContinueWith(t =>
            {
                // Marshals back to the UI thread, because the continuation runs on a pool thread
                // and the code below touches controls.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    spDownloadInfo.Visibility = Visibility.Collapsed;
                    spDownloadInfoText.Text = "";

                    // Delete Data.zip
                    File.Delete(zipPath);

                    // On failure the partly filled Data folder is removed, so the next Install
                    // downloads and extracts again.
                    if (error)
                    {
                        // The Data folder is removed so that the next Install downloads and extracts again.
                        if (Directory.Exists(dataPath))
                        {
                            Directory.Delete(dataPath, true);
                        }
                        isUpdating = false;
                        downloadBar.Visibility = Visibility.Hidden;
                        btnInstall.IsEnabled = true;
                        Extensions.ShowPopup(Properties.Settings.Default.AppName, "### Fatal Error 91 ###", Application.Current.MainWindow);
                    }
                    else if (downloadType == "MINIMAL")
                    {
                        // A minimal client is complete once extracted, so it goes straight to
                        // INSTALL.
                        File.WriteAllText(isInstall, "INSTALL");
                        isUpdating = false;
                        downloadBar.Visibility = Visibility.Hidden;
                        ActivePlayButton();
                    }
                    else if (downloadType == "FULL")
                    {
                        // A full client still needs the chunked data files: the state becomes
                        // PRE-INSTALL so an interrupted download can resume.
                        File.WriteAllText(isInstall, "PRE-INSTALL");
                        PrepareCompleteDownload();
                    }
                    else
                    {
                        // Reached only when downloadType is neither value.
                        Extensions.ShowPopup(Properties.Settings.Default.AppName, "### Fatal Error 90 ###", Application.Current.MainWindow);
                    }
                }));
            });
        }
        #endregion Downloader

        #region Download Data
        /// <summary>
        /// Starts the chunked download at the saved index, creating the index file with 0 the first
        /// time. Any failure shows error 155.
        /// </summary>
        private void PrepareCompleteDownload()
        {
            Logger.Log("PrepareCompleteDownload");
            btnInstall.IsEnabled = false;
            try
            {
                string dataId = "0";
                if (!File.Exists(confIndexDownload))
                {
                    File.WriteAllText(confIndexDownload, dataId);
                }
                else
                {
                    dataId = File.ReadAllLines(confIndexDownload)[0];
                }

                StartCompleteDownload(dataId);
            }
            catch
            {
                string msgError = "### Error 155 ###";
                Logger.Error(msgError);
                Extensions.ShowPopup(Properties.Settings.Default.AppName, msgError, Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Queues each data file from the saved index onward, giving every file a fixed size except
        /// the last, which takes the remainder of the server's total.
        /// </summary>
        private async void StartCompleteDownload(string dataId)
        {
            Logger.Log("StartCompleteDownload");
            try
            {
                spDownloadInfo.Visibility = Visibility.Visible;
                spDownloadInfoText.Text = "Preparing to download..";
                gameUpdater = new Library.GameUpdater();

                // The order of these names is the order of the resume index.
                string[] datafileList = new ClientFiles().GetDataFiles();
                List<Library.DownloadFile> downloadFilesList = new List<Library.DownloadFile>();

                // Fixed size used for every data file except the last.
                long dataFileSize = 1073741821;

                string request = string.Format(Properties.Settings.Default.api_url + "?skey={0}&get_full_data_files_size", Properties.Settings.Default.skey_api);
                string jsonResult = await new WebClient().DownloadStringTaskAsync(request);
                // The last file gets the total minus the fixed size times (count - 1). With 3
                // files and a total of 2,500,000,000 bytes the last is 2,500,000,000 -
                // 2,147,483,642 = 352,516,358 bytes.
                long lastFileSizeFullData = long.Parse(jsonResult) - (dataFileSize * (datafileList.Length - 1));

                await Task.Run(() =>
                {
                    // Resumes at dataId: with dataId 3 and 10 names, files 3 to 9 are queued. An
                    // index at or past the end queues nothing.
                    for (int id = int.Parse(dataId); id < datafileList.Length; id++)
                    {
                        string fileTo = datafileList[id];
                        if (id == datafileList.Length - 1)
                        {
                            // The load-balancer host is looked up again for every file, so each
                            // file can come from a different server.
                            downloadFilesList.Add(new Library.DownloadFile(GetLoadBalancerServer() + "Data//data//" + fileTo, "Data//data//" + fileTo, lastFileSizeFullData));
                        } else {
                            downloadFilesList.Add(new Library.DownloadFile(GetLoadBalancerServer() + "Data//data//" + fileTo, "Data//data//" + fileTo, dataFileSize));
                        }
                    }
                });

                spDownloadInfo.Visibility = Visibility.Hidden;
                spDownloadInfoText.Text = "";
                spDownloadDetails.Visibility = Visibility.Visible;

                await gameUpdater.SetDownloadList(downloadFilesList);
                gameUpdater.Start();
                gameUpdater.ProgressChangedEvent += OnGameUpdateProgressChanged;
                // The per-file event advances the resume index after each data file.
                gameUpdater.CompletedDataFileEvent += DownloadDataFiles_CompletedDataFileEvent;
                gameUpdater.CompletedEvent += DownloadDataFiles_CompletedEvent;
            }
            catch
            {
                isUpdating = false;
                spDownloadInfo.Visibility = Visibility.Hidden;
                btnInstall.IsEnabled = true;
                Logger.Error("StartCompleteDownload - Crash Exception handler");
                Extensions.ShowPopup(Properties.Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_CONNEXION), Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Adds one to the stored index after each finished file, so 4 becomes 5. A restart then
        /// resumes at the first file not yet counted.
        /// </summary>
        private void DownloadDataFiles_CompletedDataFileEvent(object sender, AsyncCompletedEventArgs e)
        {
            string indexText = File.ReadAllText(confIndexDownload);
            int fileCompleted = int.Parse(indexText);
            Logger.Log($"Download completed (file: {fileCompleted})");
            fileCompleted++;
            string appendText = fileCompleted.ToString();
            File.WriteAllText(confIndexDownload, appendText);
        }

        /// <summary>
        /// End of every install path: writes INSTALL, hides the download UI and shows Play.
        /// </summary>
        private void DownloadDataFiles_CompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            Logger.Log("DownloadDataFiles - Done");
            File.WriteAllText(isInstall, "INSTALL");
            isUpdating = false;
            spDownloadDetails.Visibility = Visibility.Hidden;
            spDownloadInfo.Visibility = Visibility.Collapsed;
            spDownloadInfoText.Text = "";
            downloadBar.Visibility = Visibility.Hidden;
            ActivePlayButton();
        }
        #endregion Download Data

        /// <summary>
        /// Syncs the folder, optionally clears the cache, checks the required files, then patches
        /// the .dat file on a background task. Play stays disabled until the game exits, except for
        /// the staff ranks checked below.
        /// </summary>
        private void LaunchGame()
        {
            Logger.Log("LaunchGame");
            string[] gamePosition = File.ReadAllLines(confLauncher);
            string gameFolder = gamePosition[0];
            //Check current game location
            if (Properties.Settings.Default.GamePath != gameFolder)
            {
                Properties.Settings.Default.GamePath = gameFolder;
                Properties.Settings.Default.Save();
            }

            btnPlay.IsEnabled = false;

            try
            {
                //Clear old game cache
                if (Properties.Settings.Default.ClearCache)
                {
                    if (Directory.Exists(gameFolder + "_retail_\\Cache"))
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(gameFolder + "_retail_\\Cache");
                        dirInfo.Delete(true);
                    }
                }
            }
            catch
            {
                // A failed cache clear shows error 156 but does not stop the launch.
                string msgError = "### Error 156 ###";
                Logger.Error(msgError);
                Extensions.ShowPopup(Properties.Settings.Default.AppName, msgError, Application.Current.MainWindow);
            }

            //Verify files exist
            if (!CheckAllFiles())
            {
                // A missing folder or file stops the launch and enables Play again.
                Logger.Error("### Error 120 ###");
                Extensions.ShowPopup(Properties.Settings.Default.AppName, "### Error 120 ###", Application.Current.MainWindow);
                btnPlay.IsEnabled = true;
                return;
            }

            //Patch game with new realmlist
            bool error = false;
            // Patching runs off the UI thread; any exception only sets the flag, which the
            // continuation reads.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    GamePatcher p = new GamePatcher();
                    p.PatchGame(gameFolder + "_retail_\\Synolia.dat");
                }
                catch (Exception)
                {
                    error = true;
                }
            }).ContinueWith(t =>
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // After a patch error the game processes are killed and error 121 is shown,
                    // and the rank check below still runs.
                    if (error)
                    {
                        KillAllWowProcess();
                        Logger.Error("### Error 121 ###");
                        Extensions.ShowPopup(Properties.Settings.Default.AppName, "### Error 121 ###", Application.Current.MainWindow);
                    }

                    // Rank names are compared in English and in French. These ranks get Play back
                    // at once; every other rank waits until the game process has gone.
                    if (Vars.RankName == "Administrator" || Vars.RankName == "Administrateur"
                     || Vars.RankName == "Game Master" || Vars.RankName == "Maître du Jeu")
                    {
                        btnPlay.IsEnabled = true;
                    }
                    else
                    {
                        WatchExitGameEvent();
                    }
                }));
            });
        }

        /// <summary>
        /// Check if all needed files and folders exist
        /// </summary>
        /// <returns></returns>
        private bool CheckAllFiles()
        {
            Logger.Log("CheckAllFiles");
            // Every check runs even after one fails, so each missing item gets its own log line.
            bool result = true;

            if (!Directory.Exists(Properties.Settings.Default.GamePath))
            {
                Logger.Error("CheckAllFiles - Game folder not found");
                result = false;
            }

            if (!Directory.Exists(Properties.Settings.Default.GamePath + "_retail_"))
            {
                Logger.Error("CheckAllFiles - Retail folder not found");
                result = false;
            }

            if (!Directory.Exists(Properties.Settings.Default.GamePath + "Data"))
            {
                Logger.Error("CheckAllFiles - Data folder not found");
                result = false;
            }

            if (!File.Exists(Properties.Settings.Default.GamePath + "_retail_\\Synolia.dat"))
            {
                Logger.Error("CheckAllFiles - Synolia.dat not found");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Polls every 50 ms on a pool thread until no process of that name remains, then enables
        /// Play on the UI thread. If none is running when it starts, Play comes back at once.
        /// </summary>
        private void WatchExitGameEvent()
        {
            Task.Factory.StartNew(() =>
            {
                bool watchExit = true;
                while (watchExit)
                {
                    Process[] processes = Process.GetProcessesByName("Synolia.dat");
                    if (processes.Length == 0)
                    {
                        watchExit = false;
                    }
                    else
                    {
                        Thread.Sleep(50);
                    }
                }
            }).ContinueWith(t =>
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    btnPlay.IsEnabled = true;
                }));
            });
        }
        #endregion client

        #region buttons client
        /// <summary>
        /// Each of these three methods leaves exactly one game button visible and enabled and hides
        /// and disables the other two.
        /// </summary>
        private void ActivePlayButton()
        {
            btnPlay.Visibility = Visibility.Visible;
            btnUpdate.Visibility = Visibility.Collapsed;
            btnInstall.Visibility = Visibility.Collapsed;
            btnPlay.IsEnabled = true;
            btnUpdate.IsEnabled = false;
            btnInstall.IsEnabled = false;
        }

        private void ActiveUpdateButton()
        {
            btnPlay.Visibility = Visibility.Collapsed;
            btnUpdate.Visibility = Visibility.Visible;
            btnInstall.Visibility = Visibility.Collapsed;
            btnPlay.IsEnabled = false;
            btnUpdate.IsEnabled = true;
            btnInstall.IsEnabled = false;
        }

        public void ActiveInstallButton()
        {
            btnPlay.Visibility = Visibility.Collapsed;
            btnUpdate.Visibility = Visibility.Collapsed;
            btnInstall.Visibility = Visibility.Visible;
            btnPlay.IsEnabled = false;
            btnUpdate.IsEnabled = false;
            btnInstall.IsEnabled = true;
        }
        #endregion buttons client

        #region Nav

        /// <summary>
        /// Fetches the latest notification. It shows a toast only when the id is above the stored
        /// one, and it stores the new id before showing it.
        /// </summary>
        private async Task GetNewNotification()
        {
            Logger.Log("GetNewNotification");
            try
            {
                int lastNotificationId = 0;
                string request = string.Format(Properties.Settings.Default.api_url + "?skey={0}&get_notifications&lang={1}",
                 Properties.Settings.Default.skey_api, Properties.Settings.Default.InterfaceLang);
                // ConfigureAwait(false) lets the rest run off the UI thread; only file access and
                // the toast follow, and no control is touched.
                string jsonResult = await new WebClient().DownloadStringTaskAsync(request).ConfigureAwait(false);
                dynamic json = JObject.Parse(jsonResult);
                int id = int.Parse(json["id"].ToString());
                string title = json["title"].ToString();
                string content = json["content"].ToString();

                if (File.Exists(confIndexNotification))
                {
                    string text = File.ReadAllLines(confIndexNotification)[0];
                    lastNotificationId = int.Parse(text);
                }

                // With a stored id of 7, a reply with id 8 is shown and stored, and a reply with
                // id 7 or lower is ignored.
                if (id > lastNotificationId)
                {
                    File.WriteAllText(confIndexNotification, id.ToString());
                    // The argument adds 10000 to the id, so id 8 is sent as 10008.
                    new ToastContentBuilder()
                        .AddArgument("conversationId", 10000 + id)
                        .AddText(title)
                        .AddText(content)
                        .Show();
                }
            }
            catch
            {
                // Failures are only logged and never shown, because this runs unattended in the
                // background.
                Logger.Error("GetNewNotification - Crash Exception handler");
            }
        }
        /// <summary>
        /// Waits 1.5 s, checks once, sleeps 900,000 ms (15 minutes) and calls itself again, so a
        /// check runs about every 15 minutes while the launcher is open. Each call is neither
        /// awaited nor stopped anywhere.
        /// </summary>
        private async void StartNotificationScheduler()
        {
            await Task.Run(async () =>
            {
                Thread.Sleep(1500);
                await GetNewNotification();
                Thread.Sleep(900000);
                StartNotificationScheduler();
            });
        }
        #endregion

        #region user mini auth panel

        /// <summary>
        /// Sends the online flag (1 at startup, 0 on close or logout) for the current account.
        /// Failures are only logged.
        /// </summary>
        private async void UpdateStatus(int status)
        {
            //Update online status
            try
            {
                string request = string.Format(Properties.Settings.Default.api_url + "?skey={0}&update_status&accountId={1}&status={2}",
                    Properties.Settings.Default.skey_api, Vars.AccountId, status);
                await new WebClient().DownloadStringTaskAsync(request).ConfigureAwait(false);
            }
            catch
            {
                Logger.Error("UpdateStatus - Crash Exception handler");
            }
        }

        #endregion

        #region This + nav buttons methods

        private void WindowExitButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void WindowMinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        #endregion This + right-side nav buttons methods

        #region Button left side menu
        /// <summary>
        /// Marks the account offline, deletes the stored auth data, and makes a new Login window
        /// the application's main window before closing this one.
        /// </summary>
        private void btnLogout_Click(object sender, RoutedEventArgs e)
        {
            UpdateStatus(0);
            File.Delete(LocalConfiguration.Instance.Files.AuthDataFile);

            Application.Current.MainWindow = new Login();
            Application.Current.MainWindow.Show();
            Close();
        }

        /// <summary>
        /// Opens the avatar dialog as an overlay in mainGrid with a high z-index so it sits above
        /// the other controls. It passes the current avatar URI, or null when the brush holds no
        /// BitmapImage, and updates the avatar only if the dialog reports a change.
        /// </summary>
        private void btnAvatar_Click(object sender, RoutedEventArgs e)
        {
            var imageUri = (avatarHolder.ImageSource as BitmapImage)?.UriSource;
            Avatar_Settings_Dialog asd = new Avatar_Settings_Dialog(imageUri?.OriginalString);
            asd.ClipToBounds = true;
            Panel.SetZIndex(asd, 10000);
            asd.OnConfirmationChanged += (object os, bool be) =>
            {
                if (asd.AvatarChanged)
                {
                    UpdateUserAvatar(asd.pNewAvatarUrl);
                }
            };
            mainGrid.Children.Add(asd);
        }
        #endregion

        #region Button top nav menu
        /// <summary>
        /// Shared by the top and left menus: it re-enables every menu button, disables the pressed
        /// one to mark the current page, waits for all pages to unload, then loads the matching
        /// page.
        /// </summary>
        private async void btnNav_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                EnableAllMenuButtons();
                button.IsEnabled = false;

                await UnloadPages();

                // Home has a button in each menu; both are disabled together so that either one
                // marks Home as current.
                if (button == btnNavHome)
                {
                    pageHome.Load();
                    lsButtonHome.IsEnabled = false;
                }
                else if (button == lsButtonHome)
                {
                    pageHome.Load();
                    btnNavHome.IsEnabled = false;
                }
                else if (button == btnNavNews)
                {
                    pageNews.Load();
                }
                else if (button == btnNavEvents)
                {
                    pageEvents.Load();
                }
                else if (button == btnNavDiscord)
                {
                    pageDiscord.Load();
                }
                else if (button == btnNavChangelog)
                {
                    pageChangelogs.Load();
                }
                else if (button == lsButtonAccount)
                {
                    pageAccountInfo.Load();
                }
                else if (button == lsButtonShop)
                {
                    pageShop.Load();
                }
                else if (button == lsButtonFAQ)
                {
                    pageFaq.Load();
                }
                else if (button == lsButtonAddons)
                {
                    pageAddons.Load();
                }
                else if (button == lsButtonVote)
                {
                    pageVote.Load();
                }
                else if (button == lsButtonLadderboard)
                {
                    pageLadderboard.Load();
                }
            }
        }
        #endregion

        #region Button game + events
        private void btnRedeemGift_Click(object sender, RoutedEventArgs e)
        {

        }

        private void lsButtonForums_Click(object sender, RoutedEventArgs e)
        {
            // Opens the forum link from settings through the shell, so the default handler for
            // that link is used.
            Process.Start(new ProcessStartInfo
            {
                FileName = Properties.Settings.Default.forum_link,
                UseShellExecute = true
            });
        }

        #endregion

        #region Play Button PLAY

        /// <summary>
        /// The launcher updater is checked first; the game starts only when no updater download was
        /// triggered.
        /// </summary>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            Logger.Debug("btnPlay_Click");

            if (!VerifyUpdateLauncher())
            {
                LaunchGame();
            }
        }
        #endregion

        #region Play Button UPDATE
        /// <summary>
        /// Awaited so that any failure is handled inside UpdateGameFiles before the handler
        /// returns.
        /// </summary>
        private async void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            Logger.Debug("btnUpdate_Click");
            await UpdateGameFiles();
        }
        #endregion

        #region Play Button INSTALL
        /// <summary>
        /// In the PRE-INSTALL state it skips the folder and client dialogs and resumes through
        /// StartDownloadGame. Otherwise it runs the full install flow.
        /// </summary>
        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            Logger.Debug("btnInstall_Click");

            if (File.Exists(isInstall))
            {
                if (File.ReadAllLines(isInstall)[0] == "PRE-INSTALL")
                {
                    if (!VerifyUpdateLauncher())
                    {
                        StartDownloadGame();
                    }
                }
                else
                {
                    PrepareToInstall();
                }
            }
            else
            {
                PrepareToInstall();
            }
        }
        #endregion

        #region btnMoreOptions
        private void btnGameMoreOptions_Click(object sender, RoutedEventArgs e)
        {
            TogglePopupGameMoreOptions();
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // Opens settings as a modal dialog owned by this window.
            SettingsWindow settingsWindow = new SettingsWindow(this, _translator);
            settingsWindow.Owner = this;
            settingsWindow.ShowDialog();
        }
        #endregion

        #region Changement background

        private void Border_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }
        #endregion


        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the shop page through the shell in the default browser.
            Process.Start(new ProcessStartInfo
            {
                FileName = "https://www.game-portal.example/shop/",
                UseShellExecute = true
            });
        }
    }
}
