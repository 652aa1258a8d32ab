using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Localization.Core;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Shown once on the first run: a few pages that introduce the app, paged with the button,
    /// whose last press returns to the home page.
    /// </summary>
    [Activity]
    public class OnboardingPage : BasePage
    {
        static readonly Tuple<string, string>[] OnboardingPages = new[]
        {
            Tuple.Create(AppResources.Onboarding_Welcome_to_GarnoLio, AppResources.Onboarding_The_quick_and_easy_way_to_collect_organize_and_share_all_your_favorite_recipes_across_your_mobile_tablet_PC_and_Mac),
            Tuple.Create(AppResources.Onboarding_Collect_your_favorite_recipes, AppResources.Onboarding_Enter_new_recipes_import_recipes_from_websites_or_take_a_photo_from_a_book_or_magazine_Weve_added_a_few_recipes_to_get_you_started),
            Tuple.Create(AppResources.Onboarding_Meals_shopping_made_simple, AppResources.Onboarding_Plan_your_meals_for_the_week_add_ingredients_to_your_shopping_list_then_browse_in_the_store_from_your_mobile),
            Tuple.Create(AppResources.Onboarding_Available_on_all_your_devices, AppResources.Onboarding_Add_up_to_20_recipes_with_the_free_version_Upgrade_to_GarnoLio_Pro_to_add_unlimited_recipes_and_sync_across_your_Android_Windows_iOS_and_Mac_devices),
        };

        int pageIndex;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.OnboardingLayout);

            FindViewById<Button>(Resource.Id.btnNext).Click += Next_Click;
            ShowPage();
        }

        void ShowPage()
        {
            FindViewById<TextView>(Resource.Id.txvTitle).Text = OnboardingPages[this.pageIndex].Item1;
            FindViewById<TextView>(Resource.Id.txvDescription).Text = OnboardingPages[this.pageIndex].Item2;
            FindViewById<Button>(Resource.Id.btnNext).Text = this.pageIndex < OnboardingPages.Length - 1 ? ">" : AppResources.Onboarding_Lets_get_started;
        }

        void Next_Click(object sender, EventArgs e)
        {
            if (this.pageIndex < OnboardingPages.Length - 1)
            {
                this.pageIndex++;
                ShowPage();
            }
            else
            {
                Finish();
            }
        }
    }
}
