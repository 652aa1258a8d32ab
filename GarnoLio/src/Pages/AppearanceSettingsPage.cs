/*
 * Builds the appearance settings screen: each control is filled from the current setting and then
 * wired to a handler that writes the user's change straight back, with no separate save step.
 * Colour theme and dark mode changes go through AppTheme and then recreate the activity so the new
 * theme takes effect, while the other switches only update stored settings. The static
 * themeChanged flag records across those recreations that the theme changed, and OnBackPressed
 * uses it to start HomePage before this page closes.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using Android.Content.PM;

namespace GarnoLio.Pages
{
    [Activity]
    public class AppearanceSettingsPage : BasePage
    {
        /// <summary>
        /// Static rather than an instance field because Recreate() throws away this activity object
        /// and builds a new one; an instance flag would reset to false on each recreation, and
        /// OnBackPressed would never see the change. It stays set until a back press clears it.
        /// </summary>
        private static bool themeChanged = false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.appearance_settings_page);

            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = Localization.Core.AppResources.Settings_Appearance;

            // UI Text
            FindViewById<TextView>(Resource.Id.lblColourThemes).Text = Localization.Core.AppResources.Settings_Appearance_Select_color;

            var colourGrid = FindViewById<GridView>(Resource.Id.colour_grid);
            // The adapter and Colour_Click both index AppThemeCore.Instance.ColourThemes, so a
            // grid position maps straight to a theme; e.g. tapping the third cell (position 2)
            // picks ColourThemes[2].
            colourGrid.Adapter = new ColourThemeAdapter(this, AppThemeCore.Instance.ColourThemes);
            colourGrid.ItemClick += Colour_Click;

            // Dark Mode
            FindViewById<TextView>(Resource.Id.lblDarkMode).Text = Localization.Core.AppResources.Settings_Appearance_Dark_mode;
            var switchDarkMode = FindViewById<Switch>(Resource.Id.swtDarkMode);
            // Checked is set before the Click handler is attached, and Click fires only when the
            // user taps, so setting the initial state here never triggers a scheme change or a
            // recreate. The other switches below follow the same order.
            switchDarkMode.Checked = AppThemeCore.Instance.CurrentColourScheme == ColourScheme.Dark;
            switchDarkMode.Click += swtDarkMode_Click;

            // Keep screen on
            FindViewById<TextView>(Resource.Id.lblKeepScreenOn).Text = Localization.Core.AppResources.Settings_Appearance_Keep_screen_on_when_viewing_recipes_and_shopping_list;
            var switchKeepScreenOn = FindViewById<Switch>(Resource.Id.swtKeepScreenOn);
            switchKeepScreenOn.Checked = AppSettings.KeepScreenOn;
            switchKeepScreenOn.Click += swtKeepScreenOn_Click;

            // Show scrolling recipe photos
            FindViewById<TextView>(Resource.Id.lblShowScrollingRecipePhotos).Text = Localization.Core.AppResources.Settings_Appearance_Show_scrolling_recipe_photos_on_home_screen;
            var switchShowScrollingRecipePhotos = FindViewById<Switch>(Resource.Id.swtShowScrollingRecipePhotos);
            switchShowScrollingRecipePhotos.Checked = AppSettings.ShowScrollingRecipePhotos;
            switchShowScrollingRecipePhotos.Click += swtShowScrollingRecipePhotos_Click;

            // Highlight recipe ingredient quantities
            FindViewById<TextView>(Resource.Id.lblHighlightQuantities).Text = Localization.Core.AppResources.Settings_Highlight_recipe_ingredient_quantities;
            var switchHighlightRecipeIngredientQuantities = FindViewById<Switch>(Resource.Id.swtHighlightRecipeIngredientQuantities);
            switchHighlightRecipeIngredientQuantities.Checked = AppSettings.HighlightRecipeIngredientQuantities;
            switchHighlightRecipeIngredientQuantities.Click += swtHighlightRecipeIngredientQuantities_Click;

            // Pin today's meals
            FindViewById<TextView>(Resource.Id.lblPinTodaysMeals).Text = Localization.Core.AppResources.Settings_Appearance_Pin_todays_meals_to_home_screen;
            var switchPinTodaysMeals = FindViewById<Switch>(Resource.Id.swtPinTodaysMeals);
            switchPinTodaysMeals.Checked = PinnedRecipeCollection.Instance.PinTodaysMeals;
            switchPinTodaysMeals.Click += swtPinTodaysMeals_Click;
        }

        #region Event handlers

        private void Colour_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            var colour = AppThemeCore.Instance.ColourThemes[e.Position];
            AppTheme.Instance.SetColourTheme(colour);

            // Recreates instead of restyling views in place, so the whole layout is inflated again
            // under the chosen theme; RecreateActivity also records the change for OnBackPressed.
            RecreateActivity();
        }

        private void swtDarkMode_Click(object sender, System.EventArgs e)
        {
            // When Click runs, the switch has already toggled, so Checked is the new state: on
            // selects Dark and off selects Light.
            AppTheme.Instance.SetColourScheme(((Switch)sender).Checked ? ColourScheme.Dark : ColourScheme.Light);
            RecreateActivity();
        }

        /// <summary>
        /// This switch and the next two only store a flag in AppSettings, so no recreate is needed.
        /// </summary>
        private void swtKeepScreenOn_Click(object sender, System.EventArgs e)
        {
            AppSettings.KeepScreenOn = ((Switch)sender).Checked;
        }

        private void swtShowScrollingRecipePhotos_Click(object sender, System.EventArgs e)
        {
            AppSettings.ShowScrollingRecipePhotos = ((Switch)sender).Checked;
        }

        private void swtHighlightRecipeIngredientQuantities_Click(object sender, System.EventArgs e)
        {
            AppSettings.HighlightRecipeIngredientQuantities = ((Switch)sender).Checked;
        }

        private void swtPinTodaysMeals_Click(object sender, System.EventArgs e)
        {
            // Unlike the other switches, this setting lives on the PinnedRecipeCollection
            // singleton rather than AppSettings.
            PinnedRecipeCollection.Instance.PinTodaysMeals = ((Switch)sender).Checked;
        }

        #endregion

        private void RecreateActivity()
        {
            // The flag must be set before Recreate(), because the instance that later handles the
            // back press is the new one.
            themeChanged = true;
            Recreate();
        }

        public override void OnBackPressed()
        {
            if (themeChanged)
            {
                // The configuration changes here to not tear down the activity, because we recreate the activity above to recreate any theming
                // required. But, that means we have to reload all of the home data here to make sure the recipe items are updated
                // with any new theme information (ie tag count icons).
                themeChanged = false;
                NavigationHelper.NavigationClearStartNewActivity(this, typeof(HomePage));
            }

            // Runs in both branches, so this page is closed even after HomePage has been started.
            base.OnBackPressed();
        }

    }
}
