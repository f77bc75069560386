/*
 * Lists the account's rewards as Inventory_Item tiles. Load fades the page in and starts a request
 * that rebuilds the panel from the API's array. Unload fades it out and empties it. Load can run
 * again while the page is shown, so the rebuild starts by clearing the panel.
 */
using EvtaVel.Library;
using EvtaVel.Modules.Account_Inventory;
using EvtaVel.Properties;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Windows.Controls;

namespace EvtaVel.Pages
{
    /// <summary>
    /// Interaction logic for Account_Inventory.xaml
    /// </summary>
    public partial class Account_Inventory : UserControl
    {
        public Account_Inventory()
        {
            InitializeComponent();
        }

        // Load Method, also called by Inventory_Item after a reward is used
        public void Load()
        {
            // Fade In
            Animations.FadeIn(this, 300);

            // init data
            InitializeInventory();
        }

        // UnLoad Method
        public void Unload()
        {
            // fade out
            Animations.FadeOut(this, 300);

            // clear items
            wpInventory.Children.Clear();
        }

        // Rewards of the account
        private async void InitializeInventory()
        {
            // Without this clear, a second Load after a reward is used would add every reward
            // again beside the old tiles.
            wpInventory.Children.Clear();

            try
            {
                // Braces in api_url would break string.Format, since the base URL is part of the
                // format string.
                string QueryUrl = string.Format(Settings.Default.api_url + "?skey={0}&get_inventory&accountId={1}&lang={2}", Settings.Default.skey_api, Vars.AccountId, Settings.Default.InterfaceLang);
                string resultJArray = await new WebClient().DownloadStringTaskAsync(QueryUrl);
                var arr = JArray.Parse(resultJArray);

                foreach (var item in arr)
                {
                    // Single row
                    JObject obj = JObject.Parse(item.ToString());

                    // add item
                    wpInventory.Children.Add(new Inventory_Item(
                                                             int.Parse(obj["reward_id"]?.ToString()),
                                                             obj["picture_url"]?.ToString(),
                                                             obj["acquired_on"]?.ToString(),
                                                             obj["title"]?.ToString(),
                                                             obj["description"]?.ToString(),
                                                             bool.Parse(obj["required_player"]?.ToString()),
                                                             bool.Parse(obj["required_input"]?.ToString())
                                                             ));
                }
            }
            catch
            {
                // A failed request, bad JSON or an unparsable field ends here; tiles added before
                // the error stay, and only a log entry is written.
                Logger.Error("### Error 330 ###");
            }
        }
    }
}
