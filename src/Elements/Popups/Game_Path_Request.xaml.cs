/*
 * Shows a popup asking for the game folder, faded in by Show and out by Close. Browse stores the
 * chosen folder in Settings.Default.GamePath and in launcher.txt and then closes the popup. Exit
 * shuts down the whole application.
 */
using EvtaVel.Library;
using EvtaVel.Properties;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Application = System.Windows.Application;

namespace EvtaVel.Elements.Popups
{
    /// <summary>
    /// Interaction logic for Game_Path_Request.xaml
    /// </summary>
    public partial class Game_Path_Request : Border
    {
        /// <summary>
        /// Create new game path request popup
        /// </summary>
        public Game_Path_Request()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Show path request window
        /// </summary>
        public void Show()
        {
            Animations.FadeIn(this, 300);
        }

        /// <summary>
        /// Close path request window
        /// </summary>
        public void Close()
        {
            Animations.FadeOut(this, 300);
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
            {
                // While the main window reports an update in progress, Browse does nothing.
                if (!mainWindow.isUpdating)
                {
                    try
                    {
                        using (var fbd = new FolderBrowserDialog())
                        {
                            fbd.SelectedPath = Settings.Default.GamePath;
                            DialogResult result = fbd.ShowDialog();

                            // On Cancel or an empty path the popup stays open, so the user can
                            // pick again or exit.
                            if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                            {
                                // Stored as btnLocateGame_Click does: with a trailing backslash,
                                // and mirrored to launcher.txt, which LaunchGame reads back.
                                Settings.Default.GamePath = fbd.SelectedPath + "\\";
                                Settings.Default.Save();
                                // This write throws if the launcher folder under
                                // LocalApplicationData is missing, which leads to the catch below
                                // after the setting is already saved.
                                File.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Synolia\\launcher.txt", fbd.SelectedPath + "\\");
                                Close();
                                return;
                            }
                        }
                    }
                    catch
                    {
                        // Any failure shows a generic popup, writes an error log entry and leaves
                        // the popup open.
                        string text = "btnBrowse_Click - Crash exception handler";
                        Extensions.ShowPopup(Settings.Default.AppName, "Crash exception handler", System.Windows.Application.Current.MainWindow);
                        Logger.Error(text);
                    }
                }
            }
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole application, not just this popup.
            Application.Current.Shutdown();
        }
    }
}
