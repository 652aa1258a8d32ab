/*
 * Builds the main settings screen. OnCreate fills each row's label and description with localized
 * text and wires every row's click to a handler. Most handlers open a sub-settings activity
 * through NavigationHelper; one shares a link through a chooser, and one shows the upgrade dialog.
 * The upgrade row's visibility follows the licensing singleton: OnStart sets it and subscribes to
 * the licensing change event, and OnStop unsubscribes. The toolbar sync button checks licensing
 * and then sign-in before it queues a full sync.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Sync;
using GarnoLio.DataModel;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace GarnoLio.Pages
{
    [Activity]
    public class SettingsPage : BasePage
    {
        /// <summary>
        /// Extra key that Recommend_Click puts on the share intent with the value true, marking the
        /// intent as sent from this page. It is public, so code outside this class can refer to the
        /// same key.
        /// </summary>
        public const string ShareIntentFromGarnoLio = "com.syrotor.garnolio.FROM_GARNOLIO";

        /// <summary>
        /// Kept as a field because SetUpgradeSettingVisibility runs from OnStart and from the
        /// licensing event, long after OnCreate has looked the row up.
        /// </summary>
        private LinearLayout lytUpgradeSettings;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SettingsLayout);

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            SupportActionBar.Title = AppResources.App_Settings;

            // This must be assigned here, before OnStart runs, because SetUpgradeSettingVisibility
            // dereferences the field without a null check.
            lytUpgradeSettings = FindViewById<LinearLayout>(Resource.Id.lytUpgradeSettings);

            FindViewById<TextView>(Resource.Id.tvwUpgradeLabel).Text = AppResources.Licensing_Upgrade_to_GarnoLio_Pro;
            FindViewById<TextView>(Resource.Id.tvwUpgradeDescription).Text = AppResources.Settings_Upgrade_description;
            FindViewById<TextView>(Resource.Id.tvwAppearanceLabel).Text = AppResources.Settings_Appearance;
            FindViewById<TextView>(Resource.Id.tvwAppearanceDescription).Text = AppResources.Settings_Appearance_description;
            FindViewById<TextView>(Resource.Id.tvwSyncLabel).Text = AppResources.Settings_Sync_settings;
            FindViewById<TextView>(Resource.Id.tvwSyncDescription).Text = AppResources.Settings_Sync_settings_description;
            FindViewById<TextView>(Resource.Id.tvwCoursesAndCategoriesLabel).Text = AppResources.App_Recipes;
            FindViewById<TextView>(Resource.Id.tvwCoursesAndCategoriesDescription).Text = AppResources.Settings_Recipes_description;
            FindViewById<TextView>(Resource.Id.tvwShoppingListLabel).Text = AppResources.App_Shopping_list;
            FindViewById<TextView>(Resource.Id.tvwShoppingListDescription).Text = AppResources.Settings_Shopping_list_description;
            FindViewById<TextView>(Resource.Id.tvwMealPlannerLabel).Text = AppResources.App_Meal_planner;
            FindViewById<TextView>(Resource.Id.tvwMealPlannerDescription).Text = AppResources.Settings_Meal_planner_description;
            FindViewById<TextView>(Resource.Id.tvwAmazonAlexaLabel).Text = AppResources.App_Amazon_Alexa;
            FindViewById<TextView>(Resource.Id.tvwAmazonAlexaDescription).Text = AppResources.Settings_Amazon_Alexa_description;
            FindViewById<TextView>(Resource.Id.tvwImportExportLabel).Text = AppResources.Settings_Import_Export;
            FindViewById<TextView>(Resource.Id.tvwImportExportDescription).Text = AppResources.Settings_Import_Export_description;
            FindViewById<TextView>(Resource.Id.tvwRecommendToAFriendLabel).Text = AppResources.Settings_Recommend_to_a_friend;
            FindViewById<TextView>(Resource.Id.tvwRecommendToAFriendDescription).Text = AppResources.Settings_Recommend_to_a_friend_description;
            FindViewById<TextView>(Resource.Id.tvwHelpLabel).Text = AppResources.App_Help;
            FindViewById<TextView>(Resource.Id.tvwHelpDescription).Text = AppResources.Help_Learn_more_about_GarnoLio;
            FindViewById<TextView>(Resource.Id.tvwLanguageLabel).Text = AppResources.Settings_Language;
            FindViewById<TextView>(Resource.Id.tvwLanguageDescription).Text = AppResources.Settings_Language_description;
            FindViewById<TextView>(Resource.Id.tvwAboutLabel).Text = AppResources.Settings_About;
            FindViewById<TextView>(Resource.Id.tvwAboutDescription).Text = AppResources.Settings_About_description;

            // Each handler is attached to the row's whole LinearLayout, so a tap anywhere in the
            // row, label or description, triggers it.
            FindViewById<LinearLayout>(Resource.Id.lytUpgradeSettings).Click += Upgrade_Click;
            FindViewById<LinearLayout>(Resource.Id.lytAppearanceSettings).Click += AppearanceSettings_Click;
            FindViewById<LinearLayout>(Resource.Id.lytSyncSettings).Click += SyncSettings_Click;
            FindViewById<LinearLayout>(Resource.Id.lytCoursesAndCategoriesSettings).Click += CoursesAndCategories_Click;
            FindViewById<LinearLayout>(Resource.Id.lytShoppingListSettings).Click += ShoppingList_Click;
            FindViewById<LinearLayout>(Resource.Id.lytMealPlannerSettings).Click += MealPlanner_Click;
            FindViewById<LinearLayout>(Resource.Id.lytAmazonAlexaSettings).Click += AmazonAlexa_Click;
            FindViewById<LinearLayout>(Resource.Id.lytImportFile).Click += ImportFile_Click;
            FindViewById<LinearLayout>(Resource.Id.lytRecommendation).Click += Recommend_Click;
            FindViewById<LinearLayout>(Resource.Id.lytHelp).Click += Help_Click;
            FindViewById<LinearLayout>(Resource.Id.lytLanguage).Click += Language_Click;
            FindViewById<LinearLayout>(Resource.Id.lytAbout).Click += About_Click;

            // Tints the sync icon with the theme's primary colour, read once when the page is
            // created.
            FindViewById<ImageButton>(Resource.Id.btnSync).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.btnSync).Click += Sync_Click;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Visibility is refreshed on every start because the license may have changed while
            // the page was stopped, when no event handler was attached.
            SetUpgradeSettingVisibility();
            // This is paired with the removal in OnStop. Without that removal, the long-lived
            // singleton would keep a reference to this activity and keep calling into it after it
            // stops.
            DataModel.Licensing.Instance.OnIsProUpgradeLicenseActiveChangedEvent += OnIsProUpgradeLicenseActiveChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();

            DataModel.Licensing.Instance.OnIsProUpgradeLicenseActiveChangedEvent -= OnIsProUpgradeLicenseActiveChanged;
        }

        /// <summary>
        /// This is async void because it is an event handler. Control returns to the UI loop while
        /// the upgrade dialog task is pending.
        /// </summary>
        private async void Upgrade_Click(object sender, EventArgs e)
        {
            await ServiceLocator.Licensing.ShowUpgradeDialog(this, string.Empty);
        }

        private void OnIsProUpgradeLicenseActiveChanged()
        {
            SetUpgradeSettingVisibility();
        }

        private void SetUpgradeSettingVisibility()
        {
            // Gone takes the row out of the layout instead of leaving an empty gap. For example,
            // when ShowUpgradeButton is false, the rows below it move up.
            lytUpgradeSettings.Visibility = DataModel.Licensing.Instance.ShowUpgradeButton ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
        }

        private void AppearanceSettings_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(AppearanceSettingsPage));
        }

        private void SyncSettings_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(SyncSettingsPage));
        }

        private void CoursesAndCategories_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(RecipeSettingsPage));
        }

        private void ShoppingList_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(ShoppingListSettingsPage));
        }

        private void MealPlanner_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(MealPlannerSettingsPage));
        }

        private void AmazonAlexa_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(AlexaSettingsPage));
        }

        private void ImportFile_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(ImportExportFilePage));
        }

        private void Recommend_Click(object sender, EventArgs e)
        {
            // Builds a plain-text ACTION_SEND intent. The website URL goes in as the shared text,
            // alongside the marker flag.
            var sendIntent = new Intent();
            sendIntent.SetAction(Intent.ActionSend);
            sendIntent.SetType("text/plain");
            sendIntent.PutExtra(ShareIntentFromGarnoLio, true);
            sendIntent.PutExtra(Intent.ExtraText, App.Current.AppCore.GarnoLioWebsiteURL);
            // CreateChooser makes Android show an app picker, titled with the recommend label,
            // every time instead of going straight to a remembered default app.
            StartActivity(Intent.CreateChooser(sendIntent, AppResources.Settings_Recommend_to_a_friend));
        }

        private void Help_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(HelpPage));
        }

        private void Language_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(LanguageSettingsPage));
        }

        private void About_Click(object sender, EventArgs e)
        {
            NavigationHelper.Navigate(this, typeof(AboutSettingsPage));
        }

        private async void Sync_Click(object sender, EventArgs e)
        {
            // There are two gates in a fixed order. Sign-in is awaited only when licensing allows
            // sync, so an unlicensed user is never asked to sign in. Only when both return true is
            // every sync queued.
            var canSync = await LicensingCore.CanSync(this);

            if(canSync)
            {
                canSync = await SyncManager.Instance.CheckIsSignedIn(this);
            }

            if (canSync)
            {
                SyncManager.Instance.QueueAllSync(true);
            }
        }
    }
}
