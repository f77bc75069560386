/*
 * Shows one voting site with its title, image, reward and cooldown. Loaded builds the translator
 * first, then either starts a one-second countdown timer or marks the row ready; the vote button
 * is enabled only in the ready state. A click opens a confirmation dialog on the main window, and
 * on confirmation the API is asked to record the vote. On success the site opens in the browser,
 * and the main window's point totals and vote page are refreshed.
 */
using EvtaVel.Dialogs;
using EvtaVel.Library;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace EvtaVel.Modules.Vote
{
    public partial class Vote_Row : UserControl
    {
        /// <summary>
        /// Created in TranslateWpfFields and used again by the ready text and the vote dialog, so
        /// that method must run before either of them.
        /// </summary>
        TranslatorMgr _translator;

        int pId;
        string pTitle;
        string pVoteUrl;
        string pImageUrl;
        /// <summary>
        /// Seconds left until voting is allowed again. Timer_Tick counts it down, and zero or less
        /// means ready.
        /// </summary>
        int pCooldownSecondsLeft;
        int pPointsReward;

        DispatcherTimer timer;

        public Vote_Row(int id, string title, string vote_url, string image_url, int seconds_left, int points_reward)
        {
            InitializeComponent();

            this.pId = id;
            this.pTitle = title;
            this.pVoteUrl = vote_url;
            this.pImageUrl = image_url;
            this.pCooldownSecondsLeft = seconds_left;
            this.pPointsReward = points_reward;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Must run first, because the ready branch below reads _translator.
            TranslateWpfFields();

            nameHolder.Text = pTitle;

            if (pCooldownSecondsLeft > 0)
            {
                // For example, 3725 s gives 1h 2m 5s, 65 s gives 1m 5s, 3605 s gives 1h 0m 5s, and
                // 5 s gives just 5s.
                int hours = pCooldownSecondsLeft / 3600;
                int minutes = (pCooldownSecondsLeft % 3600) / 60;
                int seconds = pCooldownSecondsLeft % 60;
                string timeLeft = "";
                if (hours > 0)
                {
                    timeLeft += $"{hours}h ";
                }
                if (minutes > 0 || hours > 0)
                {
                    timeLeft += $"{minutes}m ";
                }
                timeLeft += $"{seconds}s";
                cooldownHolder.Text = timeLeft;

                // The timer is created only when a cooldown remains; a row that is already ready
                // never starts one.
                timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromSeconds(1);
                timer.Tick += Timer_Tick;
                timer.Start();
            }
            else
            {
                cooldownHolder.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.COOLDOWN_READY);
                cooldownHolder.Foreground = Brushes.Lime;
                voteButton.IsEnabled = true;
            }

            imageHolder.SetImageBrushSource(pImageUrl, UriKind.Absolute);

            pointsRewardHolder.Text = $"{pPointsReward}";
        }

        private void TranslateWpfFields()
        {
            CultureInfo cultureInfo = new CultureInfo(Settings.Default.InterfaceLang);
            _translator = new TranslatorMgr(cultureInfo);

            cooldownTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.COOLDOWN_TITLE);
            pointsReward.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.POINTS_REWARD);
            voteButton.Content = _translator.GetTranslate(TranslatorMgr.TranslateIds.VOTE_BUTTON);
        }

        /// <summary>
        /// Each tick counts one second down, then shows the new count, or "ready" once it reaches
        /// zero.
        /// </summary>
        private void Timer_Tick(object? sender, EventArgs e)
        {
            // The count is decremented before the check, so a count of 1 stops the timer on the
            // next tick instead of showing 0s.
            pCooldownSecondsLeft--;
            if (pCooldownSecondsLeft > 0)
            {
                int hours = pCooldownSecondsLeft / 3600;
                int minutes = (pCooldownSecondsLeft % 3600) / 60;
                int seconds = pCooldownSecondsLeft % 60;
                string timeLeft = "";
                if (hours > 0)
                {
                    timeLeft += $"{hours}h ";
                }
                if (minutes > 0 || hours > 0)
                {
                    timeLeft += $"{minutes}m ";
                }
                timeLeft += $"{seconds}s";
                cooldownHolder.Text = timeLeft;
                return;
            }

            timer.Stop();
            cooldownHolder.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.COOLDOWN_READY);
            cooldownHolder.Foreground = Brushes.Lime;
            voteButton.IsEnabled = true;
        }

        private void voteButton_Click(object sender, RoutedEventArgs e)
        {
            Window mainWindow = Application.Current.MainWindow;
            // Nothing happens unless the main window is the launcher's MainWindow; otherwise the
            // click is ignored.
            if (mainWindow is MainWindow launcher)
            {
                var voteConfirmationDialog = new Simple_Confirmation_Dialog("Vote", _translator.GetTranslate(TranslatorMgr.TranslateIds.VOTE_FOR_SITE) + " (" + nameHolder.Text + ")?");
                voteConfirmationDialog.ClipToBounds = true;
                // The high z-index places the dialog above the other children of mainGrid, where
                // it is added below.
                Panel.SetZIndex(voteConfirmationDialog, 10000);
                voteConfirmationDialog.OnConfirmationChanged += async (os, be) =>
                {
                    // The handler runs on every confirmation change, but only a confirmed answer
                    // sends the request.
                    if (voteConfirmationDialog.IsConfirmed)
                    {
                        try
                        {
                            // The site id and the current account id from Vars are sent as query
                            // values.
                            string url = string.Format(Settings.Default.api_url + "?skey={0}&try_vote&siteId={1}&accountId={2}", Settings.Default.skey_api, pId, Vars.AccountId);
                            WebClient client = new WebClient();
                            string response = await client.DownloadStringTaskAsync(url);
                            JObject json = JObject.Parse(response);

                            // Missing keys become null, so a response without "voted" takes the
                            // error branch.
                            string voted = json["voted"]?.ToString();
                            string vote_points = json["vote_points"]?.ToString();
                            string synolia_points = json["synolia_points"]?.ToString();
                            // The comparison is on the text "1", so a value such as true or 2
                            // counts as a failure.
                            if (voted == "1")
                            {
                                // The vote page opens only for an absolute http or https URL; the
                                // points update and page refresh happen either way.
                                if (Uri.TryCreate(pVoteUrl, UriKind.Absolute, out Uri? voteUri) && (voteUri.Scheme == Uri.UriSchemeHttp || voteUri.Scheme == Uri.UriSchemeHttps))
                                {
                                    Process.Start(new ProcessStartInfo() { FileName = voteUri.AbsoluteUri, UseShellExecute = true });
                                }
                                launcher.votePointsHolder.Text = vote_points;
                                launcher.donatePointsHolder.Text = synolia_points;
                                launcher.pageVote.Load();
                            }
                            else
                            {
                                string voteError = _translator.GetTranslate(TranslatorMgr.TranslateIds.VOTE_ERROR);
                                Logger.Error(voteError);
                                Extensions.ShowPopup(Settings.Default.AppName, voteError, Application.Current.MainWindow);
                                launcher.pageVote.Load();
                            }
                        }
                        catch
                        {
                            // Network and JSON parse errors land here; unlike the failed-vote
                            // branch, this path does not reload the vote page.
                            string phpError = "### Error 600 ###";
                            Logger.Error(phpError);
                            Extensions.ShowPopup(Settings.Default.AppName, phpError, Application.Current.MainWindow);
                        }
                    }
                };
                launcher.mainGrid.Children.Add(voteConfirmationDialog);
            }
        }
    }
}
