/*
 * Shows a rotating banner of backgrounds fetched from the API. On load it downloads a JSON array
 * into sliderResponse, then builds one dot per entry and starts a timer. The tick handler, the
 * dots and the arrow buttons all move the shared slider_index and pass it to
 * DisplayBackgroundIndex and SetSelectedVisualDot. Manual moves stop and restart the timer, so the
 * next automatic step waits a full delay.
 */
using EvtaVel.Library;
using EvtaVel.Properties;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace EvtaVel.Modules.Slider
{
    public partial class Home_Slider : UserControl
    {
        /// <summary>
        /// Holds one JSON object per slide, each read for its "image_url"; every index into it is
        /// kept between zero and Count minus one.
        /// </summary>
        List<JObject> sliderResponse = new List<JObject>();
        int slider_index = 0;
        /// <summary>
        /// The delay is read from settings once, when the control is built.
        /// </summary>
        DispatcherTimer slider_timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(Settings.Default.SliderDelaySeconds) };

        public Home_Slider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If the fetch fails, the list stays empty and the slider does not start.
        /// </summary>
        private async void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The arrows start invisible and fade in only while the pointer is over the slider.
            btnSliderNavLeft.Opacity = 0;
            btnSliderNavRight.Opacity = 0;

            try
            {
                string slider_url = string.Format(Settings.Default.api_url + "?skey={0}&get_slider", Settings.Default.skey_api);
                WebClient client = new WebClient();
                string response = await client.DownloadStringTaskAsync(slider_url);
                JArray json = JArray.Parse(response);

                foreach (JToken token in json)
                {
                    // Each entry is parsed again as an object. A non-object entry throws into the
                    // catch and ends the loop, and the entries added before it stay in the list.
                    JObject slider = JObject.Parse(token.ToString());
                    sliderResponse.Add(slider);
                }
            }
            catch
            {
                Logger.Error("### Error 157 ###");
            }

            // Index 0 is skipped because DisplayBackgroundIndex loads it right after.
            CacheAllImages();
            if (sliderResponse.Count == 0)
            {
                return;
            }
            StartSlider();
        }

        private void StartSlider()
        {
            slider_index = 0;
            SpawnDots();
            SetSelectedVisualDot(slider_index);
            DisplayBackgroundIndex(slider_index);
            // The tick handler is attached here, so it runs only once at least one slide exists.
            slider_timer.Tick += Slider_timer_Tick;
            slider_timer.Start();
        }

        private void Slider_timer_Tick(object? sender, EventArgs e)
        {
            // For example, with three slides the index goes 0, 1, 2 and then wraps back to 0.
            slider_index++;
            if (slider_index >= sliderResponse.Count)
            {
                slider_index = 0;
            }
            DisplayBackgroundIndex(slider_index);
            SetSelectedVisualDot(slider_index);
        }

        private void SpawnDots()
        {
            spSliderDots.Children.Clear();
            int index = 0;
            try
            {
                for (int i = 0; i < sliderResponse.Count; i++)
                {
                    // index always equals i, and each click closure captures its own sliderDot, so
                    // each dot reopens its own slide.
                    SliderDot sliderDot = new SliderDot { Slider_Index = index };
                    sliderDot.Click += (s, e) =>
                    {
                        // Stopping and then starting resets the interval, which gives the chosen
                        // slide a full delay.
                        slider_timer.Stop();
                        slider_index = sliderDot.Slider_Index;

                        DisplayBackgroundIndex(sliderDot.Slider_Index);
                        SetSelectedVisualDot(sliderDot.Slider_Index);

                        slider_timer.Start();
                    };
                    spSliderDots.Children.Add(sliderDot);
                    index++;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message + $"\r\nSlider failed at SpawnDots, index: {index}");
            }
        }

        private void SetSelectedVisualDot(int index)
        {
            foreach (SliderDot sliderDot in spSliderDots.Children.OfType<SliderDot>())
            {
                // The current slide's dot is disabled, which marks it and keeps it from being
                // clicked; all other dots are enabled again.
                if (sliderDot.Slider_Index == index) { sliderDot.IsEnabled = false; } else { sliderDot.IsEnabled = true; }
            }
        }

        private void CacheAllImages()
        {
            try
            {
                for (int i = 0; i < sliderResponse.Count; i++)
                {
                    if (i != 0)
                    {
                        // Points a discarded ImageBrush at every image after the first. An entry
                        // without "image_url" throws, ends the loop and shows one popup.
                        new ImageBrush().SetImageBrushSource(sliderResponse[i]["image_url"].ToString(), UriKind.Absolute);
                    }
                }
            }
            catch
            {
                Extensions.ShowPopup(Settings.Default.AppName, "Slider failed to cache display background", Application.Current.MainWindow);
            }
        }

        private void DisplayBackgroundIndex(int index)
        {
            try
            {
                // A missing "image_url" key or a bad URL shows a popup that names the index.
                ArtworkBackgroundHolder.SetImageBrushSource(sliderResponse[index]["image_url"].ToString(), UriKind.Absolute);
            }
            catch
            {
                Extensions.ShowPopup(Settings.Default.AppName, $"Slider failed to display background index: {index}", Application.Current.MainWindow);
            }
        }

        private void LeftButton_Click(object sender, RoutedEventArgs e)
        {
            slider_timer.Stop();
            slider_index--;
            // Wraps from the first slide to the last.
            if (slider_index < 0) { slider_index = sliderResponse.Count - 1; }
            DisplayBackgroundIndex(slider_index);
            SetSelectedVisualDot(slider_index);
            slider_timer.Start();
        }

        private void RightButton_Click(object sender, RoutedEventArgs e)
        {
            slider_timer.Stop();
            slider_index++;
            // For example, with three slides index 2 becomes 3, which is more than 2, so it wraps
            // to 0.
            if (slider_index > sliderResponse.Count - 1) { slider_index = 0; }
            DisplayBackgroundIndex(slider_index);
            SetSelectedVisualDot(slider_index);
            slider_timer.Start();
        }

        private void bSlider_MouseEnter(object sender, MouseEventArgs e)
        {
            btnSliderNavLeft.FadeIn(150);
            btnSliderNavRight.FadeIn(150);
        }

        private void bSlider_MouseLeave(object sender, MouseEventArgs e)
        {
            btnSliderNavLeft.FadeOut(150);
            btnSliderNavRight.FadeOut(150);
        }
    }
}
