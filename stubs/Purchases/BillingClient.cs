// Stand-in for the Google Play billing service: the store's product details and the user's purchases.
// No purchase can be made here: the purchase flow always ends unpaid. Only a test's own call to
// GrantPurchaseForTest records a purchase, and only for the running process.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Purchases
{
    /// <summary>
    /// The store as the app sees it: what a product costs, whether the user owns it, and the
    /// purchase flow.
    /// </summary>
    public class BillingClient
    {
        /// <summary>
        /// The store's catalogue: the app's one product and its price.
        /// </summary>
        private static readonly Dictionary<string, string> prices = new Dictionary<string, string>
        {
            { "garnolio_pro_upgrade", "€4.99" },
        };
        private static readonly HashSet<string> purchased = new HashSet<string>();

        public static BillingClient Instance { get; } = new BillingClient();

        /// <summary>
        /// The price the store shows for a product, as the store formats it.
        /// </summary>
        public Task<string> GetPrice(string productId)
        {
            lock (purchased)
            {
                string price;
                return Task.FromResult(prices.TryGetValue(productId, out price) ? price : string.Empty);
            }
        }

        /// <summary>
        /// Whether the user owns the product.
        /// </summary>
        public Task<bool> IsPurchased(string productId)
        {
            lock (purchased)
            {
                return Task.FromResult(purchased.Contains(productId));
            }
        }

        /// <summary>
        /// The store's purchase flow; on this device it ends without payment, so the answer is false.
        /// </summary>
        public Task<bool> Purchase(string productId)
        {
            return IsPurchased(productId);
        }

        /// <summary>
        /// For tests only: records the product as bought, or drops the purchase.
        /// </summary>
        public static void GrantPurchaseForTest(string productId, bool isPurchased)
        {
            lock (purchased)
            {
                if (isPurchased)
                {
                    purchased.Add(productId);
                }
                else
                {
                    purchased.Remove(productId);
                }
            }
        }
    }
}
