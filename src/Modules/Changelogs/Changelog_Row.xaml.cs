using EvtaVel.Library;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace EvtaVel.Modules.Changelogs
{
    public partial class Changelog_Row : UserControl
    {
        private string pCategoryName;
        private string pIconUrl;
        private string pTitle;
        private string pDescription;
        private string pDate;

        public Changelog_Row(string category_name, string icon_url, string title, string description, string date)
        {
            InitializeComponent();
            this.pCategoryName = category_name;
            this.pIconUrl = icon_url;
            this.pTitle = title;
            this.pDescription = description;
            this.pDate = date;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Set icon.
            Extensions.SetImageBrushSource(this.iconHolder, this.pIconUrl, UriKind.Absolute);

            // Set category name
            this.categoryNameHolder.Text = this.pCategoryName;

            // Set title, description & date Holder
            this.titleHolder.Text = "- " + this.pTitle + "  [ " + this.pDate + " ]";
            // Cleared first because the description is then built only from the inlines appended
            // below.
            this.descriptionHolder.Text = "";

            // Create content to set.
            string remainingText = this.pDescription;
            try
            {
                if (remainingText.IndexOf("https://") >= 0)
                {
                    while (remainingText.IndexOf("https://") >= 0)
                    {
                        int linkStart = remainingText.IndexOf("https://");
                        if (linkStart >= 0)
                        {
                            this.descriptionHolder.Inlines.Add(remainingText.Substring(0, linkStart));
                            remainingText = remainingText.Substring(linkStart);
                        }

                        int spaceIndex = remainingText.IndexOf(' ');
                        int carriageReturnIndex = remainingText.IndexOf('\r');

                        if (spaceIndex > 0 & carriageReturnIndex > 0 & spaceIndex < carriageReturnIndex || spaceIndex > 0 & carriageReturnIndex < 0)
                        {
                            Hyperlink activeLink = new(new Run(remainingText[..spaceIndex]));
                            activeLink.NavigateUri = new Uri(remainingText[..spaceIndex]);
                            activeLink.Click += Hyperlink_Click;
                            activeLink.Foreground = new SolidColorBrush(Colors.LightSlateGray);
                            this.descriptionHolder.Inlines.Add(activeLink);
                            remainingText = remainingText[spaceIndex..];
                        }
                        else if (carriageReturnIndex >= 0)
                        {
                            // When no space comes before the carriage return, the link text runs
                            // through carriageReturnIndex + 2, so the carriage return and the
                            // character after it become part of the link and of its address.
                            Hyperlink activeLink = new(new Run(remainingText[..(carriageReturnIndex + 2)]));
                            activeLink.NavigateUri = new Uri(remainingText[..(carriageReturnIndex + 2)]);
                            activeLink.Click += Hyperlink_Click;
                            activeLink.Foreground = new SolidColorBrush(Colors.LightSlateGray);
                            this.descriptionHolder.Inlines.Add(activeLink);
                            remainingText = remainingText[(carriageReturnIndex + 2)..];
                        }
                        else
                        {
                            // With neither a space nor a carriage return, the rest of the text is
                            // one link and remainingText is emptied, which ends the loop.
                            Hyperlink activeLink = new(new Run(remainingText));
                            activeLink.NavigateUri = new Uri(remainingText);
                            activeLink.Click += Hyperlink_Click;
                            activeLink.Foreground = new SolidColorBrush(Colors.LightSlateGray);

                            this.descriptionHolder.Inlines.Add(activeLink);
                            remainingText = "";
                        }
                    }

                    // Text after the last link is added as a plain run.
                    if (remainingText.Length > 0)
                    {
                        this.descriptionHolder.Inlines.Add(remainingText);
                    }
                }
                else
                {
                    this.descriptionHolder.Inlines.Add(remainingText);
                }
            }
            catch
            {
                this.descriptionHolder.Inlines.Add("ERROR");
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // e.Source is the Hyperlink this handler was attached to; AbsoluteUri gives its
            // address in canonical form, and UseShellExecute lets the system's default handler
            // open it.
            Hyperlink hl = (Hyperlink)e.Source;
            Process.Start(new ProcessStartInfo { FileName = hl.NavigateUri.AbsoluteUri, UseShellExecute = true });
        }
    }
}
