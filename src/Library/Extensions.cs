using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EvtaVel.Library
{
    public static class Extensions
    {
        private static readonly string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Shows a message in the owner's spPopups panel (Login and MainWindow have one), or in a
        /// message box when the owner has none. Safe to call from any thread.
        /// </summary>
        public static void ShowPopup(string title, string message, Window owner)
        {
            Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (owner?.FindName("spPopups") is Panel spPopups)
                {
                    Border popup = new Border
                    {
                        Background = GetColorFromHex("#E0202020"),
                        Padding = new Thickness(10),
                        Margin = new Thickness(5),
                        Cursor = System.Windows.Input.Cursors.Hand,
                        Child = new TextBlock
                        {
                            Foreground = Brushes.White,
                            TextWrapping = TextWrapping.Wrap,
                            MaxWidth = 350,
                            Text = title + "\n" + message
                        }
                    };
                    // A click dismisses the message.
                    popup.MouseLeftButtonUp += (s, e) => spPopups.Children.Remove(popup);
                    spPopups.Children.Add(popup);
                    popup.FadeIn(300);
                }
                else
                {
                    MessageBox.Show(message, title);
                }
            }));
        }

        public static void SetImageBrushSource(this ImageBrush imageBrush, string url, UriKind uriKind)
        {
            imageBrush.ImageSource = new BitmapImage(new Uri(url, uriKind));
        }

        /// <summary>
        /// "#AARRGGBB" (or any form ColorConverter reads) to a brush.
        /// </summary>
        public static SolidColorBrush GetColorFromHex(string hex)
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(hex));
        }

        /// <summary>
        /// A byte count as text, for example 1324567890 gives "1.23 GB".
        /// </summary>
        public static string SizeSuffix(long value, int decimalPlaces = 2)
        {
            int mag = 0;
            decimal adjustedSize = value;
            while (adjustedSize >= 1024 && mag < SizeSuffixes.Length - 1)
            {
                adjustedSize /= 1024;
                mag++;
            }
            return string.Format("{0:n" + decimalPlaces + "} {1}", adjustedSize, SizeSuffixes[mag]);
        }

        /// <summary>
        /// The source file name of the caller.
        /// </summary>
        public static string GetCurrentFileName([CallerFilePath] string filePath = "")
        {
            return Path.GetFileName(filePath);
        }
    }
}
