/*
 * Lists shop articles, filters them by category and buys one after confirmation.
 * InitializeArticles (async void) downloads get_shop_articles in the interface language and adds a
 * Shop_Article per entry, wired to Article_Click. It then fills cbCategories with an
 * all-categories entry followed by each distinct category. Changing the selection hides or shows
 * the loaded articles without downloading again. A click puts a confirmation dialog over the main
 * window's grid, and confirming sends try_purchase.
 */
using EvtaVel.Dialogs;
using EvtaVel.Library;
using EvtaVel.Modules.Shop;
using EvtaVel.Properties;
using EvtaVel.Translator;
using Newtonsoft.Json.Linq;
using System.Globalization;
using System.Net;
using System.Windows;
using System.Windows.Controls;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Shop.xaml
    /// </summary>
    public partial class Shop : UserControl
    {
        /// <summary>
        /// Also read when an article is clicked and when a purchase is confirmed, so those texts
        /// use the language of the last Load.
        /// </summary>
        TranslatorMgr _translator;

        public Shop()
        {
            InitializeComponent();
        }

        // Load Method
        public void Load()
        {
            // Fade In
            Animations.FadeIn(this, 300);

            // Must come before InitializeArticles, whose all-categories entry uses the translator
            // built here.
            TranslateWpfFields();

            // init data
            InitializeArticles();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear articles
            wpArticles.Children.Clear();
            // Articles are cleared first, so a selection change raised by emptying the box finds
            // no articles to filter.
            cbCategories.Items.Clear();
        }

        private void TranslateWpfFields()
        {
            _translator = new TranslatorMgr(new CultureInfo(Settings.Default.InterfaceLang));

            shopTitle.Text = _translator.GetTranslate(TranslatorMgr.TranslateIds.SHOP_TITLE);
        }

        // Articles and their categories
        private async void InitializeArticles()
        {
            wpArticles.Children.Clear();
            cbCategories.Items.Clear();

            try
            {
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_shop_articles&lang={1}", Settings.Default.skey_api, Settings.Default.InterfaceLang);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                List<string> categories = new List<string>();
                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());
                    // A missing or non-numeric price or id makes int.Parse throw. The catch then
                    // leaves the articles already added on screen but cbCategories empty, since
                    // the box is filled after the loop.
                    Shop_Article article = new Shop_Article(
                                                             int.Parse(obj["id"]?.ToString()),
                                                             obj["category"]?.ToString(),
                                                             obj["picture_url"]?.ToString(),
                                                             obj["title"]?.ToString(),
                                                             obj["description"]?.ToString(),
                                                             int.Parse(obj["dp_price"]?.ToString()),
                                                             int.Parse(obj["vp_price"]?.ToString()),
                                                             int.Parse(obj["ap_price_promo"]?.ToString())
                                                             );
                    article.Click += Article_Click;

                    // add item
                    wpArticles.Children.Add(article);

                    // Keeps first-seen order without duplicates. For example, the categories
                    // Mounts, Pets, Mounts give the entries Mounts and Pets.
                    if (!categories.Contains(article.pCategory))
                    {
                        categories.Add(article.pCategory);
                    }
                }

                // ALL_CATEGORIES first, then the categories in the order they come
                cbCategories.Items.Add(_translator.GetTranslate(TranslatorMgr.TranslateIds.ALL_CATEGORIES));
                foreach (string category in categories)
                {
                    cbCategories.Items.Add(category);
                }
                // Index 0 is the all-categories entry, which the filter below treats as no
                // category.
                cbCategories.SelectedIndex = 0;
            }
            catch
            {
                Logger.Error("### Error 335 ###");
            }
        }

        // Shows the loaded articles of the chosen category (all for index 0 or no choice)
        private void cbCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0, or -1 when nothing is selected, gives null and shows everything. Any other
            // index compares the category text exactly, case included.
            string category = cbCategories.SelectedIndex > 0 ? cbCategories.SelectedItem as string : null;

            foreach (Shop_Article article in wpArticles.Children)
            {
                // Collapsed takes the article out of the panel's layout, so the visible ones close
                // up instead of leaving gaps.
                article.Visibility = category == null || article.pCategory == category ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Asks for confirmation with the article's price, then buys it with the account's points.
        /// </summary>
        private void Article_Click(object sender, RoutedEventArgs e)
        {
            Shop_Article article = sender as Shop_Article;

            // The main window is needed both to host the dialog and to update its point counters.
            // If it is not a MainWindow, the click does nothing.
            if (article != null && Application.Current.MainWindow is MainWindow launcher)
            {
                // The promo replaces the DP price
                string price = (article.pAPPricePromo > 0 ? article.pAPPricePromo : article.pDPPrice) + " DP";
                // Price text examples: DP 500, VP 20 and no promo give 500 DP + 20 VP. A promo of
                // 300 gives 300 DP + 20 VP. VP 0 leaves only the DP part.
                if (article.pVPPrice > 0)
                {
                    price += " + " + article.pVPPrice + " VP";
                }

                var purchaseConfirmationDialog = new Simple_Confirmation_Dialog(article.pTitle, _translator.GetTranslate(TranslatorMgr.TranslateIds.SHOP_ARTICLE_TOTAL_COST_TITLE) + ": " + price);
                purchaseConfirmationDialog.ClipToBounds = true;
                Panel.SetZIndex(purchaseConfirmationDialog, 10000);
                purchaseConfirmationDialog.OnConfirmationChanged += async (os, be) =>
                {
                    // Only a confirmation sends the request, and any other change of the dialog
                    // does nothing here.
                    if (purchaseConfirmationDialog.IsConfirmed)
                    {
                        try
                        {
                            // Only the account id and the article id are sent, and the price shown
                            // above is not part of the request.
                            string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&try_purchase&accountId={1}&articleId={2}", Settings.Default.skey_api, Vars.AccountId, article.pShopArticleId);
                            string result = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                            JObject json = JObject.Parse(result);

                            // Success is the purchased field reading "1". The counters are then
                            // set from the answer's point totals, with synolia_points going to
                            // donatePointsHolder.
                            if (json["purchased"]?.ToString() == "1")
                            {
                                launcher.donatePointsHolder.Text = json["synolia_points"]?.ToString();
                                launcher.votePointsHolder.Text = json["vote_points"]?.ToString();
                            }
                            else
                            {
                                // ERROR_PURCHASE_FAILED ends with line breaks
                                Extensions.ShowPopup(Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_PURCHASE_FAILED) + json["reason"]?.ToString(), Application.Current.MainWindow);
                            }
                        }
                        catch
                        {
                            Logger.Error("### Error 336 ###");
                            Extensions.ShowPopup(Settings.Default.AppName, _translator.GetTranslate(TranslatorMgr.TranslateIds.ERROR_PURCHASE_FAILED) + "### Error 336 ###", Application.Current.MainWindow);
                        }
                    }
                };
                launcher.mainGrid.Children.Add(purchaseConfirmationDialog);
            }
        }
    }
}
