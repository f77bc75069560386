/*
 * A WPF login window that signs a user in against a remote API and, on success, hands the
 * application over to a MainWindow built from the JSON reply. The constructor translates the
 * labels and creates a folder under local application data. On load, the window ticks the remember
 * box from settings, tries an automatic sign-in if a saved credentials file exists, and plays a
 * looping background video that is downloaded into that folder the first time. The saved-file path
 * (LoadData) and the login button (LoginButton_Click) both go through HandleConnection, which
 * sends the request on a background task and then either swaps the main window or maps the reply
 * to a code for SendConnexionError.
 */
using EvtaVel.Config;
using EvtaVel.Library;
using EvtaVel.Modules.Discord;
using EvtaVel.Properties;
using EvtaVel.Translator;
using EvtaVel.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvtaVel
{
    public partial class Login : Window
    {

        /// <summary>
        /// Built once in the constructor from the InterfaceLang setting, then read by
        /// TranslateWpfFields and SendConnexionError for every translated string.
        /// </summary>
        private readonly TranslatorMgr _translator;

        public const string MESSAGE_ERROR = "\n\nA problem occurred during loading. \nTry restarting the launcher , if the problem persists, thank you contact us \nThe code can help us fix the problem:";
        public Login()
        {
            
            InitializeComponent();
            // InitializeComponent must run first so the named controls exist, and the translator
            // must exist before TranslateWpfFields reads from it.
            _translator = new TranslatorMgr(new System.Globalization.CultureInfo(Settings.Default.InterfaceLang));
            TranslateWpfFields();
            //Créer le répertoire du launcher pour le téléchargement du background et les fichiers du launcher.
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia"))
            {
                // Window_Loaded downloads the background video into this folder, so it has to
                // exist before the download starts.
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia");
            }
        }

        /// <summary>
        /// Selects the whole content of a TextBox or PasswordBox when it gains focus.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            UIElement textBox = sender as UIElement;
            if (textBox != null)
            {
                e.Handled = true;
                // SelectAll is deferred through a 10 ms dispatcher timer so it runs after the
                // current focus and input handling, which could otherwise move the caret and drop
                // the selection.
                var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(10) };
                timer.Tick += (s, args) =>
                {
                    // Disabling the timer on its first tick makes it fire only once per focus
                    // event.
                    timer.IsEnabled = false;
                    if (textBox as TextBox != null)
                        ((TextBox)textBox).SelectAll();
                    else if (textBox as PasswordBox != null)
                        ((PasswordBox)textBox).SelectAll();
                };
                timer.IsEnabled = true;
            }
        }

        private void TranslateWpfFields()
        {
            textBoxUsernamePlaceholder.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.EMAIL);
            textBoxPasswordPlaceholder.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.PASSWORD);
            checkboxLogin.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.LOGIN_CHECKBOX);
            btnLogin.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.LOGIN_BUTTON);
            RegisterButton.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.REGISTER_BUTTON);
            btnVisitHome.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.HOME_LINK);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // This only restores the checkbox state; an automatic sign-in depends on the
            // credentials file that LoadData checks for.
            if (Settings.Default.AutoLogin)
            {
                checkboxLogin.IsChecked = true;
            }
            // LoadData is async void and not awaited, so the video code below runs as soon as
            // LoadData reaches its first await.
            LoadData();
            string BackgroundMoviePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia\back1.mp4";

            if (!File.Exists(BackgroundMoviePath))
            {
                WebClient webClient = new WebClient();
                webClient.DownloadFileAsync(new Uri("https://synolia.example/_rsc/backgrounds/back1.mp4"), BackgroundMoviePath);
                // When the download finishes, the handler either plays the file or removes what
                // was written.
                webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadBackgroundMovieCompleted);
            }
            else
            {
                // The file is already cached, so the completion handler is called directly with
                // null arguments to start playback.
                DownloadBackgroundMovieCompleted(null, null);
            }
        }

        // gestion de l'affichage du background
        private void DownloadBackgroundMovieCompleted(object sender, AsyncCompletedEventArgs e)
        {
            string BackgroundMoviePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Synolia\back1.mp4";
            // The null-conditional operator covers the direct call from Window_Loaded, where e is
            // null and the file is treated as ready.
            if (e?.Error != null)
            {
                // A failed download leaves no file behind, so the next start downloads it again.
                if (File.Exists(BackgroundMoviePath))
                {
                    File.Delete(BackgroundMoviePath);
                }
                return;
            }
            // The position is rewound before Play, and BackgroundHolder_MediaEnded repeats the
            // same two steps to loop the video.
            backgroundHolder.Source = new Uri(BackgroundMoviePath);
            backgroundHolder.Position = TimeSpan.FromSeconds(0);
            backgroundHolder.Play();
        }

        // Méthode qui charge les données de connexion en local
        private async void LoadData()
        {
            // Check if the auth data file exists.
            if (!File.Exists(Config.LocalConfiguration.Instance.Files.AuthDataFile))
            {
                // With no saved file, the window stays visible and waits for a manual login.
                return;
            }
            else
            {
                // The window is made transparent so that an automatic attempt does not briefly
                // show the form. Every branch below sets Opacity back to 1.
                try
                {
                    // Make the loggin display invisible
                    Opacity = 0;

                    // Load auth data from the file
                    AuthData authData = DataSerializer<AuthData>.LoadObject(Config.LocalConfiguration.Instance.Files.AuthDataFile);

                    // A file that deserializes to null is deleted, so the next start does not fail
                    // on it again, and Error 121 is shown.
                    if (authData != null)
                    {
                        // Handle the connection based on the authData.
                        await HandleConnection(authData.Email, authData.Password);
                    }
                    else
                    {
                        // If the auth data is null, delete the auth data file.
                        File.Delete(Config.LocalConfiguration.Instance.Files.AuthDataFile);

                        // Show an error message.
                        string message_msg = "### Error 121 ###\n\n\nA problem occurred during loading. \nTry restarting the launcher , if the problem persists, thank you contact us \nThe code can help us fix the problem:";
                        Logger.Error("### Error 121 ### - \n\nA problem occurred during loading. \nTry restarting the launcher , if the problem persists, thank you contact us \nThe code can help us fix the problem:");
                        Extensions.ShowPopup(Settings.Default.AppName, message_msg, Application.Current.MainWindow);
                    }

                    // LAuncher can be displayed
                    Opacity = 1;
                }
                catch
                {
                    // Any exception, from reading the file or from HandleConnection, restores
                    // visibility, deletes the saved credentials and reports Error 122.
                    Opacity = 1;

                    // If any exception occurs during loading, delete the auth data file.
                    File.Delete(Config.LocalConfiguration.Instance.Files.AuthDataFile);

                    // Show an error message.
                    string message = "### Error 122 ###\n";
                    Logger.Error("### Error 122 ###");
                    Extensions.ShowPopup(Settings.Default.AppName, message, Application.Current.MainWindow);
                }

            }
        }
        /// <summary>
        /// Saves the credentials and catches any exception, which is logged and shown as Error 150.
        /// </summary>
        private void SaveData(string email, string password)
        {
            try
            {
                DataSerializer<AuthData>.SaveObject(new AuthData(email, password),
                                                                              Config.LocalConfiguration.Instance.Files.AuthDataFile);
            }
            catch
            {
                string message = "### Error 150 ###";
                Logger.Error(message);
                Extensions.ShowPopup(Settings.Default.AppName, message, Application.Current.MainWindow);
            }
        }

        //Méthode pour gérés les info sur la connexion.
        private void SendConnexionError(int error)
        {
            // Both warning icons animate for every error code, with the password icon starting
            // later than the user icon.
            Animations.MoveUpAndFadeIn(warningIconUser, 300, 300);
            Animations.MoveUpAndFadeIn(warningIconPass, 500, 500);

            string message = "";

            // Codes come from HandleConnection: 1 means there was no reply or the connection
            // failed, 2 means wrong credentials, 3 means the API key was rejected, and 4 means any
            // other reply. Any other number falls through to the same message as code 2.
            switch (error)
            {
                case 1:
                    message = _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_CONNEXION);
                    Extensions.ShowPopup(Settings.Default.AppName, message, Application.Current.MainWindow);
                    Logger.Log(message);
                    break;
                case 2:
                    message = _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_BAD_CREDENTIALS);
                    Logger.Log(message);
                    Extensions.ShowPopup(Settings.Default.AppName, message, Application.Current.MainWindow);
                    break;
                case 3:
                    // Codes 3 and 4 use fixed English text instead of the translator.
                    message = "Hacking attempt detected!";
                    Logger.Log(message);
                    Extensions.ShowPopup(Settings.Default.AppName, message, Application.Current.MainWindow);
                    break;
                case 4:
                    message = "Software problem, redownload the launcher";
                    Logger.Log(message);
                    Extensions.ShowPopup(Settings.Default.AppName, message, Application.Current.MainWindow);
                    break;
                default:
                    message = _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_BAD_CREDENTIALS);
                    Logger.Log(message);
                    Extensions.ShowPopup(Settings.Default.AppName, message, Application.Current.MainWindow);
                    break;
            }
        }

        /// <summary>
        /// Posts the email, password and a persist flag, then classifies the raw reply string. The
        /// success test comes first and is a substring match. Every other case is an exact string
        /// match, so a reply such as "Error :: identification" gives code 2, while a null reply
        /// gives code 1.
        /// </summary>
        private async Task HandleConnection(string email, string password)
        {
            string connexionError = "Error :: get_online->KO :: NotPing";
            string skeyHackNotValid = "Hack :: skey->KO :: NotValid";
            string skeyHackNotFound = "Hack :: skey->KO :: NotFound";
            // This is the text that appears in a JSON reply whose "response" field equals "OK";
            // only a reply containing it is parsed as JSON.
            string api_reponse = "response\":\"OK";

            var values = new NameValueCollection();

            values["adresseEmailCompte"] = email;
            values["passwordCompte"] = password;
            values["persistLogin"] = "1";

            string api_result = "";
            // The blocking request runs on the thread pool so the UI stays responsive; api_result
            // is captured by the lambda and read only after the await.
            await Task.Run(() =>
            {
                // The API key from settings and the try_connexion flag are sent in the query
                // string, and the credentials are sent in the posted values.
                var api_request = new RequestToAPI(Settings.Default.api_url + "?skey=" + Settings.Default.skey_api + "&try_connexion", values);
                api_result = api_request.GetResult();
            });

            if (api_result != null && api_result.Contains(api_reponse))
            {
                JObject jsonResult = JObject.Parse(api_result);
                // The new window replaces Application.Current.MainWindow before this one closes,
                // so closing the login window leaves a main window in place.
                Application.Current.MainWindow = new MainWindow(jsonResult);
                // When the main window closes, OnApplicationExit cleans up the external processes.
                Application.Current.MainWindow.Closed += OnApplicationExit;
                Application.Current.MainWindow.Show();
                Close();
            }
            else if (api_result == null || api_result == connexionError)
            {
                SendConnexionError(1);
            }
            else if (api_result == skeyHackNotValid || api_result == skeyHackNotFound)
            {
                SendConnexionError(3);
            }
            else if (api_result == "Error :: identification")
            {
                SendConnexionError(2);
            }
            else
            {
                SendConnexionError(4);
            }

        }

        private void closeButtonSettings_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Pressing Enter in the password box follows the same path as clicking the login button.
        /// </summary>
        private void passwordText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                LoginButton_Click(sender, e);
            }
        }

        private static void OnApplicationExit(object sender, EventArgs e)
        {
            // Ferme tous les processus qui ont pour nom "Synolia.dat"
            try
            {
                // Every running process with this exact name is killed. An exception from any Kill
                // ends the loop at that process and shows Error 151.
                foreach (var process in Process.GetProcessesByName("Synolia.dat"))
                {
                    process.Kill();
                }
            }
            catch
            {
                string message = "### Error 151 ###";
                Logger.Error(message);
                Extensions.ShowPopup(Settings.Default.AppName, message, Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Swaps the login button for the spinner and disables the inputs while a sign-in is in
        /// progress, so the form cannot be submitted twice.
        /// </summary>
        public void ToggleLoginControlsVisibility(bool isLoggingIn)
        {
            btnLogin.Visibility = isLoggingIn ? Visibility.Collapsed : Visibility.Visible;
            loginSpinner.Visibility = isLoggingIn ? Visibility.Visible : Visibility.Collapsed;

            List<Control> LoginControls = new List<Control>();
            LoginControls.Add(textBoxUsername);
            LoginControls.Add(textBoxPassword);
            LoginControls.Add(checkboxLogin);
            LoginControls.Add(RegisterButton);

            foreach (Control loginControl in LoginControls)
            {
                loginControl.IsEnabled = !isLoggingIn;
            }

        }

        /// <summary>
        /// The order of steps matters: the warnings are cleared and the controls locked first, then
        /// the credential file and AutoLogin are updated, and only then does the connection run.
        /// </summary>
        private async void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            warningIconUser.Visibility = Visibility.Hidden;
            warningIconPass.Visibility = Visibility.Hidden;

            ToggleLoginControlsVisibility(true);

            string username = textBoxUsername.Text;
            string password = textBoxPassword.Password;

            // Renseignements enregistrés sur le pc.
            if (checkboxLogin.IsChecked == true)
            {
                // The credentials are written before the attempt, so they are kept even when this
                // sign-in fails.
                DataSerializer<AuthData>.SaveObject(new AuthData(textBoxUsername.Text, textBoxPassword.Password), Config.LocalConfiguration.Instance.Files.AuthDataFile);
            }
            else if (File.Exists(Config.LocalConfiguration.Instance.Files.AuthDataFile))
            {
                // Unticking the box removes any saved file, which prevents LoadData from signing
                // in automatically next time.
                File.Delete(Config.LocalConfiguration.Instance.Files.AuthDataFile);
            }
            Settings.Default.AutoLogin = (bool)checkboxLogin.IsChecked;
            Settings.Default.Save();
            await HandleConnection(username, password);
            // On success the window has already been closed by HandleConnection, so this mainly
            // restores the form after a failure.
            ToggleLoginControlsVisibility(false);
        }

        private void RegisterButton_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the link from settings open in the default browser instead of
            // being started as an executable.
            Process.Start(new ProcessStartInfo(Settings.Default.reg_link) { UseShellExecute = true });
        }

        private void HomeButton_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo(Settings.Default.site_link) { UseShellExecute = true });
        }

        private void WindowExitButton_Click(object sender, RoutedEventArgs e)
        {
            // This shuts down the whole application, whereas closeButtonSettings_Click only closes
            // this window.
            Application.Current.Shutdown();
        }

        private void WindowMinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void BackgroundHolder_MediaEnded(object sender, RoutedEventArgs e)
        {
            backgroundHolder.Position = TimeSpan.FromSeconds(0);
            backgroundHolder.Play();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts a window drag here, while Grid_MouseLeftButtonDown drags
            // unconditionally from its own left-button event.
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        private void TextBoxUsername_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The placeholder label shows only while the field is empty.
            if (textBoxUsername.Text != "")
            {
                textBoxUsernamePlaceholder.Visibility = Visibility.Hidden;
            }
            else
            {
                textBoxUsernamePlaceholder.Visibility = Visibility.Visible;
            }
        }

        private void TextBoxPassword_TextChanged(object sender, RoutedEventArgs e)
        {
            // PasswordBox has no TextChanged event, so this handler uses RoutedEventArgs and reads
            // Password to decide whether to show the placeholder.
            if (textBoxPassword.Password != "")
            {
                textBoxPasswordPlaceholder.Visibility = Visibility.Hidden;
            }
            else
            {
                textBoxPasswordPlaceholder.Visibility = Visibility.Visible;
            }
        }
    }
}
