using EvtaVel.Library;
using EvtaVel.Modules.Changelogs;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Windows.Controls;
using static EvtaVel.Translator.TranslatorMgr;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Changelog.xaml
    /// </summary>
    public partial class Changelog : UserControl
    {
        TranslatorMgr _translator;

        public Changelog()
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
            InitializeChangelogs();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear changelogs
            spChangelogs.Children.Clear();
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new System.Globalization.CultureInfo(Settings.Default.InterfaceLang));
            this.titleHolder.Text = _translator.GetTranslate(TranslateIds.CHANGELOG);
        }

        // Changelogs
        private async void InitializeChangelogs()
        {
            spChangelogs.Children.Clear();

            try
            {
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_changelogs&lang={1}", Settings.Default.skey_api, Settings.Default.InterfaceLang);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                // The entries come newest first, so the entries of one date follow each other.
                string lastDate = null;
                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());
                    string date = obj["date"]?.ToString();

                    // A heading before the first entry of each date.
                    if (date != lastDate)
                    {
                        spChangelogs.Children.Add(new Changelog_Day(date));
                        lastDate = date;
                    }

                    spChangelogs.Children.Add(new Changelog_Row(obj["category_name"]?.ToString(), obj["icon_url"]?.ToString(), obj["title"]?.ToString(), obj["description"]?.ToString(), date));
                }
            }
            catch
            {
                Logger.Error("### Error 302 ###");
            }
        }
    }
}
