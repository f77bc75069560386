using EvtaVel.Library;
using EvtaVel.Modules.Addons;
using EvtaVel.Properties;
using System.IO;
using System.Windows.Controls;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Addons.xaml
    /// </summary>
    public partial class Addons : UserControl
    {
        public Addons()
        {
            InitializeComponent();
        }

        // Load Method, also called by Addon_Row after a removal
        public void Load()
        {
            // Fade In
            Animations.FadeIn(this, 300);

            // init data
            InitializeAddons();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear addons
            spAddons.Children.Clear();
        }

        // Add-ons installed in the game folder, one row per folder
        private void InitializeAddons()
        {
            spAddons.Children.Clear();

            // GamePath ends with a backslash
            string addonsPath = Settings.Default.GamePath + "_retail_\\Interface\\AddOns";
            if (!Directory.Exists(addonsPath))
            {
                return;
            }

            try
            {
                foreach (string folder in Directory.GetDirectories(addonsPath))
                {
                    string folderName = Path.GetFileName(folder);
                    string title = "";
                    string author = "";
                    string version = "";

                    // The .toc named after the folder, else the first one in it
                    string tocPath = Path.Combine(folder, folderName + ".toc");
                    if (!File.Exists(tocPath))
                    {
                        tocPath = Directory.GetFiles(folder, "*.toc").FirstOrDefault();
                    }

                    if (tocPath != null)
                    {
                        foreach (string line in File.ReadAllLines(tocPath))
                        {
                            if (line.StartsWith("## Title:"))
                                title = line.Substring("## Title:".Length).Trim();
                            else if (line.StartsWith("## Author:"))
                                author = line.Substring("## Author:".Length).Trim();
                            else if (line.StartsWith("## Version:"))
                                version = line.Substring("## Version:".Length).Trim();
                        }
                    }

                    if (string.IsNullOrEmpty(title))
                    {
                        title = folderName;
                    }

                    // Size of all the files below the folder
                    long size = new DirectoryInfo(folder).GetFiles("*", SearchOption.AllDirectories).Sum(file => file.Length);

                    // add item
                    spAddons.Children.Add(new Addon_Row(folder, title, author, version, Extensions.SizeSuffix(size)));
                }
            }
            catch
            {
                Logger.Error("### Error 345 ###");
            }
        }
    }
}
