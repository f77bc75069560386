/*
 * Fills three panels of the Home control from JSON arrays fetched from a web API: a changelog list
 * on the left, square article tiles along the bottom and small article rows on the right. The API
 * URL, key and language come from application settings. Each panel has its own async void loader
 * that clears the panel, downloads and parses the array, and adds one control per element. A
 * failure is caught and logged with a fixed code, so rows added before it stay. The constructor
 * and Load run all three loaders, while Unload fades out and clears only the two article panels.
 */
using EvtaVel.Library;
using EvtaVel.Modules.Changelogs;
using EvtaVel.Modules.News;
using EvtaVel.Properties;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Windows.Controls;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Home.xaml
    /// </summary>
    public partial class Home : UserControl
    {
        public Home()
        {
            InitializeComponent();
            // These async void calls are not awaited, so their downloads overlap and the
            // constructor returns before any panel is filled.
            InitializeLeftChangeLogs();
            InitializeBottomArticles();
            InitializeRightSideArticles();
        }

        // Load Method
        public void Load()
        {
            // Fade In
            Animations.FadeIn(this, 300);

            // init data
            InitializeLeftChangeLogs();
            // Each loader clears its own panel before fetching, so a later Load rebuilds the rows
            // instead of appending to those from an earlier load.
            InitializeBottomArticles();
            InitializeRightSideArticles();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear articles
            wpArticlesBottom.Children.Clear();
            // The changelog panel is left as it is here; InitializeLeftChangeLogs clears it on its
            // next run.
            spRightSideArticles.Children.Clear();
        }

        // Changelogs
        private async void InitializeLeftChangeLogs()
        {
            spLeftSideChangelog.Children.Clear();

            try
            {
                int count = 1;
                // The query string carries the key, the get_changelogs action flag and the
                // interface language.
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_changelogs&lang={1}", Settings.Default.skey_api, Settings.Default.InterfaceLang);

                // Awaiting resumes on the captured UI synchronization context, which is why the
                // loop below can add children to the panel directly.
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                foreach (var item in arr)
                {
                    // Each element is serialized and parsed again as an object, so an element that
                    // is not a JSON object throws and ends the loop through the catch.
                    JObject obj = JObject.Parse(item.ToString());
                    // A missing field yields null through the null-conditional call rather than
                    // throwing.
                    spLeftSideChangelog.Children.Add(new Changelog_Row(obj["category_name"]?.ToString(), obj["icon_url"]?.ToString(), obj["title"]?.ToString(), obj["description"]?.ToString(), obj["date"]?.ToString()));

                    // The check follows the Add, so at most 50 rows are shown: the row added while
                    // count is 50 triggers the break.
                    if (count >= 50) break;
                    count++;
                } 
            }
            catch
            {
                // Network, parsing and control errors all land here, and only this fixed message
                // is logged, without the exception details.
                Logger.Error("### Error 159 ###");
            }
        }


        // Bottom Articles
        public async void InitializeBottomArticles()
        {
            wpArticlesBottom.Children.Clear();

            try
            {
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_bottom_articles&lang={1}",
                                                                                Settings.Default.skey_api, Settings.Default.InterfaceLang);
                // Unlike the changelog loader, this loop has no row limit and adds every element
                // returned.
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());

                    // add item
                    wpArticlesBottom.Children.Add(new Home_Article_Square(
                                                             obj["picture_url"]?.ToString(),
                                                             obj["redirect_url"]?.ToString(),
                                                             obj["title"]?.ToString(),
                                                             obj["content"]?.ToString()
                                                             ));
                }
            }
            catch
            {
                Logger.Error("### Error 164 ###");
            }
        }


        // Right Side Articles
        public async void InitializeRightSideArticles()
        {
            spRightSideArticles.Children.Clear();

            try
            {
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_right_articles&lang={1}",
                                                                                Settings.Default.skey_api, Settings.Default.InterfaceLang);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                // The right-side loader follows the same steps as the bottom one, with the
                // get_right_articles flag and small row controls.
                var arr = JArray.Parse(resultJArray);

                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());

                    // add item
                    spRightSideArticles.Children.Add(new Home_Article_Small_Row(
                                                             obj["picture_url"]?.ToString(),
                                                             obj["redirect_url"]?.ToString(),
                                                             obj["title"]?.ToString(),
                                                             obj["content"]?.ToString()
                                                             ));
                }
            }
            catch
            {
                Logger.Error("### Error 165 ###");
            }
        }
    }
}
