using System.Threading.Tasks;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The limits of the free version. Pro comes only from the cached answer of the platform's
    /// purchase check (AppSettings.CachedIsProUpgradeLicenseActive); until it says Pro, recipes
    /// are limited and sync, sharing links and Alexa are refused with a message.
    /// The callers' context (a page) is passed as object so the core stays platform free.
    /// </summary>
    public static class LicensingCore
    {
        /// <summary>
        /// The number of recipes the free version can store, as the onboarding and the help say.
        /// </summary>
        public const int FreeVersionMaximumRecipes = 20;

        public static bool IsPro
        {
            get { return AppSettings.CachedIsProUpgradeLicenseActive; }
        }

        public static Task<bool> CanShareRecipe(object caller)
        {
            return CheckIsPro(caller, AppResources.Licensing_SharingNotAvailableInFreeVersion);
        }

        public static Task<bool> CanShareMealPlanner(object caller)
        {
            return CheckIsPro(caller, AppResources.Licensing_SharingMealPlannerNotAvailableInFreeVersion);
        }

        public static Task<bool> CanSync(object caller)
        {
            return CheckIsPro(caller, AppResources.Licensing_Syncing_is_not_available_in_the_free_version_of_GarnoLio);
        }

        public static Task<bool> CanConnectToAlexa(object caller)
        {
            return CheckIsPro(caller, AppResources.Licensing_ConnectingToAmazonAlexaNotAvailableInFreeVersion);
        }

        /// <summary>
        /// Importing, or adding a recipe in any other way (recipeCount 1), is allowed while the
        /// recipes stored plus those added stay within the free limit.
        /// </summary>
        public static async Task<bool> CanImportFile(int recipeCount, object caller)
        {
            if (IsPro || RecipeCollection.Instance.List.Count + recipeCount <= FreeVersionMaximumRecipes)
            {
                return true;
            }

            await ShowUpgradeMessage(caller, string.Format(AppResources.Licensing_The_free_version_of_GarnoLio_allows_you_to_store_up_to__0__recipes, FreeVersionMaximumRecipes) +
                ". " + AppResources.Licensing_To_add_more_recipes_please_upgrade_to_GarnoLio_Pro);
            return false;
        }

        /// <summary>
        /// The text above the list of Pro features: the reason given, then the offer.
        /// </summary>
        public static string UnlockMessage(string message)
        {
            return string.IsNullOrEmpty(message) ? AppResources.Licensing_Upgrade_to_GarnoLio_Pro_to_unlock_the_following_features :
                message + "\n\n" + AppResources.Licensing_Upgrade_to_GarnoLio_Pro_to_unlock_the_following_features;
        }

        public static string PriceDescription(string paymentDescription, string price)
        {
            return string.Format("{0} {1}", price, paymentDescription);
        }

        private static async Task<bool> CheckIsPro(object caller, string message)
        {
            if (IsPro)
            {
                return true;
            }

            await ShowUpgradeMessage(caller, message);
            return false;
        }

        /// <summary>
        /// The platform's upgrade dialog shows the message with the offer; without one, the
        /// message is shown in a message box.
        /// </summary>
        private static async Task ShowUpgradeMessage(object caller, string message)
        {
            if (ServiceLocator.Licensing != null)
            {
                await ServiceLocator.Licensing.ShowUpgradeDialog(caller, message);
            }
            else if (ServiceLocator.MessageBoxUtils != null)
            {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(caller, message, AppResources.Licensing_Upgrade_to_GarnoLio_Pro);
            }
        }
    }
}
