using System;
using System.Threading.Tasks;
using Android.App;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;
using GarnoLio.Pages.Views;
using Purchases;
using FragmentActivity = Android.Support.V4.App.FragmentActivity;

namespace GarnoLio.DataModel
{
    /// <summary>
    /// The Pro upgrade bought from the store. The store's answer is kept in
    /// AppSettings.CachedIsProUpgradeLicenseActive, which LicensingCore's checks read.
    /// </summary>
    public class Licensing : ILicensing
    {
        private const string ProUpgradeProductId = "garnolio_pro_upgrade";

        public static Licensing Instance { get; } = new Licensing();

        /// <summary>
        /// Raised when the store's answer changes whether Pro is active.
        /// </summary>
        public event Action OnIsProUpgradeLicenseActiveChangedEvent;

        /// <summary>
        /// The upgrade is offered until Pro is active.
        /// </summary>
        public bool ShowUpgradeButton => !AppSettings.CachedIsProUpgradeLicenseActive;

        /// <summary>
        /// Asks the store whether the upgrade is owned, then runs the callback on the activity's UI
        /// thread.
        /// </summary>
        public async void Initialize(Activity activity, Action callback)
        {
            var isPurchased = await BillingClient.Instance.IsPurchased(ProUpgradeProductId);
            SetIsProUpgradeLicenseActive(isPurchased);

            activity.RunOnUiThread(callback);
        }

        /// <summary>
        /// Runs the store's purchase flow for the upgrade.
        /// </summary>
        public async Task PromptToUpgrade(Activity activity)
        {
            var isPurchased = await BillingClient.Instance.Purchase(ProUpgradeProductId);
            SetIsProUpgradeLicenseActive(isPurchased);
        }

        /// <summary>
        /// Shows the upgrade offer over the page that asked (sender); message says why.
        /// </summary>
        public async Task ShowUpgradeDialog(object sender, string message)
        {
            var activity = sender as FragmentActivity;
            if (activity == null)
            {
                return;
            }

            var price = await BillingClient.Instance.GetPrice(ProUpgradeProductId);
            activity.RunOnUiThread(() => new UpgradeDialog().Show(activity, message, price));
        }

        private void SetIsProUpgradeLicenseActive(bool isActive)
        {
            if (AppSettings.CachedIsProUpgradeLicenseActive != isActive)
            {
                AppSettings.CachedIsProUpgradeLicenseActive = isActive;
                OnIsProUpgradeLicenseActiveChangedEvent?.Invoke();
            }
        }
    }
}
