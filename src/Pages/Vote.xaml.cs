/*
 * Lists the vote sites with this account's cooldowns. Load translates the title, then starts
 * InitializeVoteSites (async void), which sends get_vote_sites with Vars.AccountId. It adds one
 * Vote_Row per JSON entry to spVoteSites, passing id, title, vote and image URLs, seconds_left and
 * points_reward. Unload removes the rows, so each Load asks the API again for the current
 * cooldowns.
 */
using EvtaVel.Library;
using EvtaVel.Modules.Vote;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System.Globalization;
using System.Net;
using System.Windows.Controls;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Vote.xaml
    /// </summary>
    public partial class Vote : UserControl
    {
        /// <summary>
        /// Rebuilt by TranslateWpfFields on every Load from the language saved in settings.
        /// </summary>
        TranslatorMgr _translator;

        public Vote()
        {
            InitializeComponent();
        }

        // Load Method, also called by Vote_Row after a vote
        public void Load()
        {
            // Fade In
            Animations.FadeIn(this, 300);

            // Runs again on the reload after a vote too, so the title follows the language saved
            // at that moment.
            TranslateWpfFields();

            // init data
            InitializeVoteSites();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear sites
            spVoteSites.Children.Clear();
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new CultureInfo(Settings.Default.InterfaceLang));

            voteTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.VOTE_TITLE);
        }

        // Vote sites with this account's cooldowns
        private async void InitializeVoteSites()
        {
            spVoteSites.Children.Clear();

            try
            {
                // accountId ties the returned seconds_left values to the account held in Vars.
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_vote_sites&accountId={1}", Settings.Default.skey_api, Vars.AccountId);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                // id, seconds_left and points_reward go through int.Parse, so a missing or
                // non-numeric one throws and ends the loop in the catch, and the rows already
                // added stay.
                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());

                    // add item
                    spVoteSites.Children.Add(new Vote_Row(
                                                             int.Parse(obj["id"]?.ToString()),
                                                             obj["title"]?.ToString(),
                                                             obj["vote_url"]?.ToString(),
                                                             obj["image_url"]?.ToString(),
                                                             int.Parse(obj["seconds_left"]?.ToString()),
                                                             int.Parse(obj["points_reward"]?.ToString())
                                                             ));
                }
            }
            catch
            {
                Logger.Error("### Error 340 ###");
            }
        }
    }
}
