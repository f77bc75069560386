/*
 * Shows community server details from the launcher's API. Load refreshes the labels in the current
 * language and starts one request. The JSON object it returns gives the server name, the online
 * count, the channels and the members. Channels and members become plain text lines, and Unload
 * empties all four areas.
 */
using EvtaVel.Library;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using static EvtaVel.Translator.TranslatorMgr;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Discord.xaml
    /// </summary>
    public partial class Discord : UserControl
    {
        TranslatorMgr _translator;

        public Discord()
        {
            InitializeComponent();
        }

        // Load Method
        public void Load()
        {
            // Fade In
            Animations.FadeIn(this, 300);

            // The language may have changed since the last load.
            TranslateWpfFields();

            // init data
            InitializeDiscord();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear server informations
            serverNameHolder.Text = "";
            presenceCountHolder.Text = "";
            spChannels.Children.Clear();
            spMembers.Children.Clear();
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new System.Globalization.CultureInfo(Settings.Default.InterfaceLang));
            this.titleHolder.Text = _translator.GetTranslate(TranslateIds.DISCORD);
            this.membersOnlineTitle.Text = _translator.GetTranslate(TranslateIds.DISCORD_MEMBERS_ONLINE_TITLE);
            this.channelsTitle.Text = _translator.GetTranslate(TranslateIds.DISCORD_CHANNELS_TITLE);
            this.membersTitle.Text = _translator.GetTranslate(TranslateIds.DISCORD_MEMBERS_TITLE);
        }

        // Server name, members online, channels and members
        private async void InitializeDiscord()
        {
            // Everything is reset before the request, so a failure leaves blank fields instead of
            // the previous load's data.
            serverNameHolder.Text = "";
            presenceCountHolder.Text = "";
            spChannels.Children.Clear();
            spMembers.Children.Clear();

            try
            {
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_discord_informations", Settings.Default.skey_api);
                string result = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                JObject discord_obj = JObject.Parse(result);

                serverNameHolder.Text = discord_obj["name"]?.ToString();
                // Name and count are set before the lists, so they stay filled even if building
                // the channel list throws.
                presenceCountHolder.Text = discord_obj["presence_count"]?.ToString();

                // Channels in their server order.
                foreach (var channel in discord_obj["channels"].OrderBy(c => int.Parse(c["position"].ToString())))
                {
                    // Channels are ordered by their numeric position, so positions 2, 10, 1 come
                    // out as 1, 2, 10 rather than in text order; a missing or non-numeric position
                    // throws into the catch.
                    spChannels.Children.Add(new TextBlock { Text = "# " + channel["name"]?.ToString(), Margin = new Thickness(5, 2, 5, 2) });
                }

                // Members keep the order of the answer; a missing members key throws after the
                // channels have already been added.
                foreach (var member in discord_obj["members"])
                {
                    spMembers.Children.Add(new TextBlock { Text = member["username"]?.ToString(), Margin = new Thickness(5, 2, 5, 2) });
                }
            }
            catch
            {
                Logger.Error("### Error 303 ###");
            }
        }
    }
}
