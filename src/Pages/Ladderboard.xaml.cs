/*
 * Shows a table of top players. Load rebuilds the translator from the saved interface language and
 * translates the column headers. It then starts InitializeLadderboard, which is async void, so
 * Load returns before any row exists. Each entry of the get_ladderboard JSON array becomes a
 * five-column Grid row in spLadderboard: name, race icon, class icon, level and play time. Unload
 * removes the rows, so each Load downloads them again.
 */
using EvtaVel.Library;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static EvtaVel.Translator.TranslatorMgr;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Ladderboard.xaml
    /// </summary>
    public partial class Ladderboard : UserControl
    {
        /// <summary>
        /// Rebuilt by every Load. InitializeLadderboard reads it for the day, hour and minute
        /// words, so TranslateWpfFields has to run before it, as Load does.
        /// </summary>
        TranslatorMgr _translator;

        public Ladderboard()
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
            InitializeLadderboard();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear players
            spLadderboard.Children.Clear();
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new System.Globalization.CultureInfo(Settings.Default.InterfaceLang));
            this.titleHolder.Text = _translator.GetTranslate(TranslateIds.LADDERBOARD_TITLE);
            this.nameTitle.Text = _translator.GetTranslate(TranslateIds.LADDERBOARD_NAME_TITLE);
            this.raceTitle.Text = _translator.GetTranslate(TranslateIds.LADDERBOARD_RACE_TITLE);
            this.classTitle.Text = _translator.GetTranslate(TranslateIds.LADDERBOARD_CLASS_TITLE);
            this.levelTitle.Text = _translator.GetTranslate(TranslateIds.LADDERBOARD_LEVEL_TITLE);
            this.gameTimeTitle.Text = _translator.GetTranslate(TranslateIds.LADDERBOARD_GAME_TIME_TITLE);
        }

        // Top players
        private async void InitializeLadderboard()
        {
            spLadderboard.Children.Clear();

            try
            {
                // The action is a query key with no value, and {0} becomes the API key from
                // settings.
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_ladderboard", Settings.Default.skey_api);
                // The await resumes on the UI thread, so the rows below can be added to
                // spLadderboard directly.
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());
                    // A missing field makes ToString throw on null, and a non-number makes
                    // int.Parse throw. Either one ends the loop in the catch below, and the rows
                    // already added stay.
                    int race = int.Parse(obj["race"].ToString());
                    int m_class = int.Parse(obj["class"].ToString());
                    int gender = int.Parse(obj["gender"].ToString());
                    // total_time is in seconds. 93784 shows as 1 day, 2 hours, 3 minutes (93784 /
                    // 86400 = 1, 7384 / 3600 = 2, 184 / 60 = 3), and integer division drops the
                    // remaining 4 seconds.
                    int total_time = int.Parse(obj["total_time"].ToString());

                    // Gender 0 selects the male race icon and any other value the female one.
                    string raceIcon = gender == 0 ? Definitions.PlayerMaleRaceIcons[race] : Definitions.PlayerFemaleRaceIcons[race];

                    // Game time in seconds, shown as days, hours and minutes.
                    string gameTime = (total_time / 86400) + " " + _translator.GetTranslate(TranslateIds.LADDERBOARD_DAYS) + " "
                                    + (total_time % 86400 / 3600) + " " + _translator.GetTranslate(TranslateIds.LADDERBOARD_HOURS) + " "
                                    + (total_time % 3600 / 60) + " " + _translator.GetTranslate(TranslateIds.LADDERBOARD_MINUTES);

                    // Same columns as the header in Ladderboard.xaml
                    Grid row = new Grid { Margin = new Thickness(5, 2, 5, 2) };
                    // The column indexes 0 to 4 passed to AddToRow below follow this order: name
                    // at 200 px, then race, class and level at 80 px each, and play time taking
                    // the rest.
                    row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(200) });
                    row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                    row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                    row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                    row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                    // Name and level are read with ?., so a missing one leaves an empty cell
                    // instead of ending the loop.
                    AddToRow(row, 0, new TextBlock { Text = obj["name"]?.ToString(), VerticalAlignment = VerticalAlignment.Center });
                    AddToRow(row, 1, IconBorder(raceIcon));
                    AddToRow(row, 2, IconBorder(Definitions.PlayerClassIcons[m_class]));
                    AddToRow(row, 3, new TextBlock { Text = obj["level"]?.ToString(), VerticalAlignment = VerticalAlignment.Center });
                    AddToRow(row, 4, new TextBlock { Text = gameTime, VerticalAlignment = VerticalAlignment.Center });

                    spLadderboard.Children.Add(row);
                }
            }
            catch
            {
                // Download, JSON and parse failures all land here, and the user sees only the rows
                // built before the failure.
                Logger.Error("### Error 305 ###");
            }
        }

        private static void AddToRow(Grid row, int column, UIElement element)
        {
            Grid.SetColumn(element, column);
            row.Children.Add(element);
        }

        // A 24x24 icon, as in the character rows.
        private static Border IconBorder(string icon)
        {
            // The icon is painted as the brush of a fixed 24 x 24 Border, left-aligned in its 80
            // px column, and its path is resolved as a relative URI.
            ImageBrush brush = new ImageBrush();
            Extensions.SetImageBrushSource(brush, icon, UriKind.Relative);
            return new Border { Width = 24, Height = 24, HorizontalAlignment = HorizontalAlignment.Left, Background = brush };
        }
    }
}
