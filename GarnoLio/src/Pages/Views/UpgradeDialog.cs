/*
 * Shows a full-screen offer to upgrade, built as a plain Android Dialog rather than a fragment.
 * Show inflates the layout, fills the localized texts, hides the Alexa panel when the current
 * language lacks support, and wires the close and continue buttons. The activity and dialog are
 * kept in fields so BtnUpgrade_Click can reach them; each Show call builds a new dialog and
 * replaces both fields.
 */
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
	public class UpgradeDialog
	{
		private Activity activity;
		private Android.App.Dialog dialog;
		private Button btnUpgrade;

		public void Show (FragmentActivity activity, string message, string upgradePrice)
		{
			this.activity = activity;

			// The full-screen, no-title theme makes the dialog cover the whole screen, and the
			// FillParent layout parameters below stretch the content to match.
			dialog = new Android.App.Dialog (activity, Android.Resource.Style.ThemeNoTitleBarFullscreen);
			dialog.RequestWindowFeature (1);
			var view = activity.LayoutInflater.Inflate (Resource.Layout.upgrade_dialog, null);
			dialog.SetContentView (view, new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.FillParent));

			// Translate strings
			view.FindViewById<TextView> (Resource.Id.Licensing_txtUpgradeToGarnoLioPro).Text = Localization.Core.AppResources.Licensing_Upgrade_to_GarnoLio_Pro;
			// The message supplied by the caller is passed through LicensingCore.UnlockMessage
			// before it is displayed.
			view.FindViewById<TextView> (Resource.Id.Licensing_txtUnlockFeaturesMessage).Text = LicensingCore.UnlockMessage (message);
			view.FindViewById<TextView> (Resource.Id.Licensing_txtUnlimitedRecipes).Text = Localization.Core.AppResources.Licensing_Add_unlimited_recipes;
			view.FindViewById<TextView> (Resource.Id.Licensing_txtSync).Text = Localization.Core.AppResources.Licensing_Sync_your_recipes_shopping_lists_and_meal_planner_across_all_your_Android_Windows_iOS_and_Mac_devices;
			view.FindViewById<TextView> (Resource.Id.Licensing_txtBackupToCloud).Text = Localization.Core.AppResources.Licensing_Backup_your_recipes_to_the_cloud;
			view.FindViewById<TextView> (Resource.Id.Licensing_txtShare).Text = Localization.Core.AppResources.Licensing_Share_recipes_to_your_favorite_social_networks;
			view.FindViewById<TextView> (Resource.Id.Licensing_txtExportMealPlanner).Text = Localization.Core.AppResources.Licensing_Share_your_meal_planner_to_other_calendar_apps;
			view.FindViewById<TextView> (Resource.Id.Licensing_txtAlexa).Text = Localization.Core.AppResources.Licensing_Use_with_your_Amazon_Alexa_devices_for_hands_free_cooking;
			// The Alexa row collapses with Gone when the app's core reports no Alexa support for
			// the current language.
			view.FindViewById<LinearLayout> (Resource.Id.Licensing_panelAlexa).Visibility = App.Current.AppCore.IsAlexaSupportedForCurrentLanguage ? ViewStates.Visible : ViewStates.Gone;
			// The store price passed to Show is combined with the localized one-time payment text
			// by LicensingCore.PriceDescription.
			view.FindViewById<TextView> (Resource.Id.Licensing_txtPriceDescription).Text = LicensingCore.PriceDescription (Localization.Core.AppResources.Licensing_one_time_payment_Android, upgradePrice);

			view.FindViewById<ImageButton> (Resource.Id.Licensing_btnClose).Click += (s, e) => {
				dialog.Dismiss ();
			};

			btnUpgrade = view.FindViewById<Button> (Resource.Id.Licensing_btnSubscribe);
			btnUpgrade.Text = Localization.Core.AppResources.App_Continue;
			btnUpgrade.Click += BtnUpgrade_Click;

			dialog.Show ();
		}

		private async void BtnUpgrade_Click (object sender, System.EventArgs e)
		{
			if (activity != null) {
				// The dialog stays on screen until the upgrade prompt's task completes and is then
				// dismissed; with no activity stored it simply closes.
				await DataModel.Licensing.Instance.PromptToUpgrade (activity);
			}

			dialog.Dismiss ();
		}
	}
}
