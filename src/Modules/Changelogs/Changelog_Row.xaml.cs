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
            // Loaded can fire again when the control re-enters the visual tree. Clearing first
            // keeps the inlines from being added twice.
            this.descriptionHolder.Text = "";

            // Create content to set.
            string outputdescript = this.pDescription;
            try
            {
                if (outputdescript.IndexOf("https://") >= 0)
                {
                    while (outputdescript.IndexOf("https://") >= 0)
                    {
                        int token0 = outputdescript.IndexOf("https://");
                        if (token0 >= 0)
                        {
                            this.descriptionHolder.Inlines.Add(outputdescript.Substring(0, token0));
                            outputdescript = outputdescript.Substring(token0);
                        }

                        int token1 = outputdescript.IndexOf(' ');
                        int token2 = outputdescript.IndexOf(Convert.ToChar(13));

                        // & binds tighter than ||. A space ends the link when it comes before the
                        // first carriage return, or when there is no carriage return at all.
                        if (token1 > 0 & token2 > 0 & token1 < token2 || token1 > 0 & token2 < 0)
                        {
                            Hyperlink activeLink2 = new(new Run(outputdescript[..token1]));
                            activeLink2.NavigateUri = new Uri(outputdescript[..token1]);
                            activeLink2.Click += Hyperl_Click;
                            activeLink2.Foreground = new SolidColorBrush(Colors.LightSlateGray);
                            this.descriptionHolder.Inlines.Add(activeLink2);
                            outputdescript = outputdescript[token1..];
                        }
                        else if (token2 >= 0)
                        {
                            // Otherwise the link ends two characters past the first carriage
                            // return.
                            Hyperlink activeLink1 = new(new Run(outputdescript[..(token2 + 2)]));
                            activeLink1.NavigateUri = new Uri(outputdescript[..(token2 + 2)]);
                            activeLink1.Click += Hyperl_Click;
                            activeLink1.Foreground = new SolidColorBrush(Colors.LightSlateGray);
                            this.descriptionHolder.Inlines.Add(activeLink1);
                            outputdescript = outputdescript[(token2 + 2)..];
                        }
                        else
                        {
                            // Neither a space nor a carriage return follows, so the rest of the
                            // text becomes the link and the loop ends.
                            Hyperlink activeLink = new(new Run(outputdescript[..outputdescript.Length]));
                            activeLink.NavigateUri = new Uri(outputdescript[..outputdescript.Length]);
                            activeLink.Click += Hyperl_Click;
                            activeLink.Foreground = new SolidColorBrush(Colors.LightSlateGray);

                            this.descriptionHolder.Inlines.Add(activeLink);
                            outputdescript = "";
                        }
                    }

                    if (outputdescript.Length > 0)
                    {
                        this.descriptionHolder.Inlines.Add(outputdescript);
                    }
                }
                else
                {
                    this.descriptionHolder.Inlines.Add(outputdescript);
                }
            }
            catch
            {
                // new Uri throws on link text that is not a valid URI, and a null description
                // throws on IndexOf. Inlines added before the failure stay, and "ERROR" is
                // appended after them.
                this.descriptionHolder.Inlines.Add("ERROR");
            }
        }

        private void Hyperl_Click(object sender, RoutedEventArgs e)
        {
            // e.Source is the Hyperlink because this handler is attached directly to each link.
            Hyperlink hl = (Hyperlink)e.Source;
            Process.Start(new ProcessStartInfo { FileName = hl.NavigateUri.AbsoluteUri, UseShellExecute = true });
        }
    }
}
