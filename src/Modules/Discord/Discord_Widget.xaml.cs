/*
 * Shows a small Discord server box and keeps it up to date. On Loaded it translates its captions,
 * shows a spinner, waits a second, then downloads server data as JSON from the configured API and
 * writes the presence count and server name. After each successful download a one-shot timer runs
 * the same handler again 30 seconds later, so the box keeps refreshing until a download or parse
 * fails; that failure is logged and no new timer is started. Clicking the widget opens the invite
 * address through the shell.
 */
using EvtaVel.Library;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using static EvtaVel.Translator.TranslatorMgr;

namespace EvtaVel.Modules.Discord
{
    public partial class Discord_Widget : Button
    {
        TranslatorMgr _translator;
        private string invite_url = "https://discord.gg/Synolia";

        public Discord_Widget()
        {
            InitializeComponent();
        }

        private async void Button_Loaded(object sender, RoutedEventArgs e)
        {
            TranslateWpfFields();

            //First show spinner untill discord widget is init.
            spinner.Visibility = Visibility.Visible;
            spDiscordInfo.Visibility = Visibility.Hidden;

            //add small buffer
            await Task.Delay(1000);

            //call api
            try
            {
                // String.Format puts the skey_api setting at {0}, giving the api_url setting
                // followed by ?skey=, the key and &get_discord_informations.
                string full_domain = Properties.Settings.Default.api_url + "?skey=" + "{0}&get_discord_informations";
                string api_url = String.Format(full_domain, Properties.Settings.Default.skey_api);
                WebClient web_client = new WebClient();
                var discord_server_info = await web_client.DownloadStringTaskAsync(api_url);

                //fill data.
                JObject discord_obj = JObject.Parse(discord_server_info);
                // The ?. operator means a missing field sets the text to null instead of throwing.
                discordCount.Text = discord_obj["presence_count"]?.ToString();
                serverName.Text = discord_obj["name"]?.ToString();


                //add a timer
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromSeconds(30);
                // The timer stops itself before calling the handler, which starts a fresh timer
                // only on success, so each chain has at most one refresh pending.
                timer.Tick += (ds, de) => { timer.Stop(); Button_Loaded(sender, e); };
                timer.Start();

            }
            catch
            {
                Logger.Error("### Error 170 ###");
            }

            //Update visibility.
            spinner.Visibility = Visibility.Hidden;
            spDiscordInfo.Visibility = Visibility.Visible;
        }

        private void TranslateWpfFields()
        {
            // Set buttons and so on
            _translator = new TranslatorMgr(new System.Globalization.CultureInfo(Properties.Settings.Default.InterfaceLang));
            this.discordMembersOnlineTitle.Text = _translator.GetTranslate(TranslateIds.DISCORD_MEMBERS_ONLINE_TITLE);
            // serverName first gets a translated caption, which the downloaded name replaces when
            // the request succeeds.
            this.serverName.Text = _translator.GetTranslate(TranslateIds.DISCORD_SERVER_NAME_TITLE);
        }

        private void Login_Discord_Widget_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = this.invite_url, UseShellExecute = true });
            }
            catch (Exception r)
            {
                // The log entry names this file and method along with the exception message, while
                // the popup only points the user to the launcher logs.
                string methodName = "Login_Discord_Widget_Button_Click";
                string errorMessage = "[File '" + Library.Extensions.GetCurrentFileName() + "' - Method '" + methodName + "']\r\n" + "Exception error: " + r.Message;
                Library.Extensions.ShowPopup(Properties.Settings.Default.AppName, "Check launcher logs for more information..", Application.Current.MainWindow);
                Logger.Log(errorMessage);
            }
        }
    }
}
