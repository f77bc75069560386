/*
 * Shows the event articles for the interface language as square tiles. Load updates the title text
 * and starts a request. Each object in the returned array becomes one Home_Article_Square, whose
 * picture loads once the tile is shown. Unload fades the page out and removes the tiles.
 */
using EvtaVel.Library;
using EvtaVel.Modules.News;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Windows.Controls;
using static EvtaVel.Translator.TranslatorMgr;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Events.xaml
    /// </summary>
    public partial class Events : UserControl
    {
        TranslatorMgr _translator;

        public Events()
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
            InitializeEvents();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear articles
            wpEvents.Children.Clear();
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new System.Globalization.CultureInfo(Settings.Default.InterfaceLang));
            this.titleHolder.Text = _translator.GetTranslate(TranslateIds.EVENTS);
        }

        // Events articles
        private async void InitializeEvents()
        {
            // Cleared before the request so that loading again never stacks a second set of tiles.
            wpEvents.Children.Clear();

            try
            {
                // The lang parameter asks the API for articles in the interface language read from
                // the settings.
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_events&lang={1}", Settings.Default.skey_api, Settings.Default.InterfaceLang);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                // Missing keys give null arguments rather than errors, since every field here is
                // read with ?. and passed on as text.
                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());

                    // add item
                    wpEvents.Children.Add(new Home_Article_Square(
                                                             obj["picture_url"]?.ToString(),
                                                             obj["redirect_url"]?.ToString(),
                                                             obj["title"]?.ToString(),
                                                             obj["content"]?.ToString()
                                                             ));
                }
            }
            catch
            {
                // A failed request, or JSON that is not an array, is only logged; tiles already
                // added stay.
                Logger.Error("### Error 301 ###");
            }
        }
    }
}
