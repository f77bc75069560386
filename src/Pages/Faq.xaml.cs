/*
 * Shows the questions and answers for the interface language. Load translates the title and starts
 * one request. Each object in the returned array becomes a small panel with the question in bold
 * above the answer. Unload fades the page out and empties the list.
 */
using EvtaVel.Library;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using static EvtaVel.Translator.TranslatorMgr;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Faq.xaml
    /// </summary>
    public partial class Faq : UserControl
    {
        TranslatorMgr _translator;

        public Faq()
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
            InitializeFaq();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear questions
            spFaq.Children.Clear();
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new System.Globalization.CultureInfo(Settings.Default.InterfaceLang));
            this.titleHolder.Text = _translator.GetTranslate(TranslateIds.FAQ);
        }

        // Questions and answers
        private async void InitializeFaq()
        {
            // Cleared first so repeated loads do not show each question twice.
            spFaq.Children.Clear();

            try
            {
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_faq&lang={1}", Settings.Default.skey_api, Settings.Default.InterfaceLang);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());

                    // The question in bold, its answer below.
                    StackPanel entry = new StackPanel { Margin = new Thickness(5) };
                    // Wrapping lets long questions and answers break across lines within the
                    // list's width.
                    entry.Children.Add(new TextBlock { Text = obj["question"]?.ToString(), FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap });
                    entry.Children.Add(new TextBlock { Text = obj["answer"]?.ToString(), TextWrapping = TextWrapping.Wrap });
                    // A missing question or answer key gives an empty line rather than an error,
                    // so such an entry still adds its panel.
                    spFaq.Children.Add(entry);
                }
            }
            catch
            {
                // Only the log records a failure; entries added before it stay on the page.
                Logger.Error("### Error 304 ###");
            }
        }
    }
}
