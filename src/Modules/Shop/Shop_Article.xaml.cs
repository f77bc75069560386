/*
 * A shop tile button that shows an article's title, prices and either a picture or a looping
 * video. The constructor only stores the values, and the Loaded handler builds the visuals from
 * them.
 */
using EvtaVel.Library;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvtaVel.Modules.Shop
{
    public partial class Shop_Article : Button
    {
        public int pShopArticleId;
        public string pCategory, pPictureUrl, pTitle, pDescription;
        public int pDPPrice, pVPPrice, pAPPricePromo;

        public Shop_Article(int shopArticleId, string category, string pictureUrl, string title, string description, int dp_price, int vp_price, int ap_price_promo)
        {
            InitializeComponent();

            pShopArticleId = shopArticleId;
            pCategory = category;
            pPictureUrl = pictureUrl;
            pTitle = title;
            pDescription = description;
            pDPPrice = dp_price;
            pVPPrice = vp_price;
            pAPPricePromo = ap_price_promo;
        }

        private void Button_Loaded(object sender, RoutedEventArgs e)
        {
            titleHolder.Text = pTitle;
            dpPriceHolder.Text = pDPPrice.ToString();
            // The DP row appears only for a positive DP price. The VP price is used only to decide
            // the free badge; for example, DP 0 with VP 50 shows neither the DP row nor the badge.
            spDPPrice.Visibility = pDPPrice > 0 ? Visibility.Visible : Visibility.Collapsed;
            spFREE.Visibility = pDPPrice <= 0 && pVPPrice <= 0 ? Visibility.Visible : Visibility.Collapsed;

            // A positive promo price strikes through the DP price and shows the promo value in
            // orange.
            if (pAPPricePromo > 0)
            {
                dpPriceHolder.TextDecorations = TextDecorations.Strikethrough;
                promoHolder.Text = pAPPricePromo.ToString();
                promoHolder.Foreground = Brushes.Orange;
                promoHolder.Visibility = Visibility.Visible;
            }

            if (!string.IsNullOrWhiteSpace(pPictureUrl))
            {
                // The match is case-sensitive and must start after the first character, so a
                // ".MP4" link goes to the image path.
                if (pPictureUrl.IndexOf(".mp4") > 0)
                {
                    movieHolderContainer.Visibility = Visibility.Visible;
                    LoadMedia(pPictureUrl);
                }
                else
                {
                    pictureHolderContainer.Visibility = Visibility.Visible;
                    pictureHolder.SetImageBrushSource(pPictureUrl, UriKind.Absolute);
                }
            }
        }

        private void LoadMedia(string url)
        {
            // A malformed URL makes the Uri constructor throw; the error is logged and the video
            // area stays visible.
            try
            {
                movieHolder.Source = new Uri(url);
                movieHolder.Play();
            }
            catch (Exception ex)
            {
                Logger.Log("Error loading video (" + pPictureUrl + "):\r\n" + ex.Message);
            }
        }

        private void movieHolder_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Rewinds to 1000 ms rather than zero before replaying, so each loop skips the first
            // second.
            movieHolder.Position = new TimeSpan(0, 0, 0, 0, 1000);
            movieHolder.Play();
        }
    }
}
