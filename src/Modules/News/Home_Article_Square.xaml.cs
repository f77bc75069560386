/*
 * Shows one article as a square tile, as used by the Events page. Values passed to the constructor
 * are kept in fields and applied on Loaded. Releasing the left button opens the article link
 * through the shell.
 */
using EvtaVel.Library;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvtaVel.Modules.News
{
    public partial class Home_Article_Square : UserControl
    {
        private string pPictureUrl;
        private string pRedirectUrl;
        private string pTitle;
        private string pContent;

        /// <summary>
        /// Only stores the values; the picture is fetched in UserControl_Loaded, after
        /// InitializeComponent has created the holders.
        /// </summary>
        public Home_Article_Square(string picture_url, string redirect_url, string title, string content)
        {
            InitializeComponent();
            this.pPictureUrl = picture_url;
            this.pRedirectUrl = redirect_url;
            this.pTitle = title;
            this.pContent = content;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Set picture.
            Extensions.SetImageBrushSource(this.pictureHolder, this.pPictureUrl, UriKind.Absolute);

            // Set title & content
            this.titleHolder.Text = this.pTitle;
            this.contentHolder.Text = this.pContent;
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The shell opens the link with the default handler for its scheme.
            Process.Start(new ProcessStartInfo { FileName = this.pRedirectUrl, UseShellExecute = true });
        }
    }
}
