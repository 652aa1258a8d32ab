/*
 * Asks whether to share a recipe, as a link or as text, or to stop sharing it, and then carries
 * out the chosen action. NewInstance copies the recipe's shared flag and share URI into the
 * arguments, and OnCreate reads them back. OnCreateDialog uses them to set the switch and the URI
 * label, and to decide whether a stop-sharing button exists. A button press hands the dialog tag,
 * the result and the switch state to the attached listener. The static ShareRecipeDialogDismissed
 * performs the action: for Share it awaits RecipeSharing.ShareRecipe and opens the chooser only on
 * true, and for StopSharing it awaits RecipeSharing.StopSharing.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Support.V4.App;
using GarnoLio.Core.DataModel;
using GarnoLio.Common;

namespace GarnoLio.Pages.Views
{
	public class ShareRecipeDialog : Android.Support.V4.App.DialogFragment
	{
		#region Constants

		/// <summary>
		/// Boolean extra put on the outgoing share intent to mark it as sent from this app.
		/// </summary>
		public const string ShareIntentFromGarnoLio = "com.syrotor.garnolio.FROM_GARNOLIO";

		#endregion

		#region Member variables

		/// <summary>
		/// Set in OnAttach; the button handlers check it for null before reporting.
		/// </summary>
		IShareRecipeDialogListener listener;
		public const String DialogTag = "ShareRecipeDialog";

		bool isShared;
		String shareUri;

		Switch swtShareAsLink;

		#endregion

		#region Methods

		public static void Show(FragmentActivity activity, Recipe recipe)
		{
			NewInstance(recipe)
				.Show(activity.SupportFragmentManager, DialogTag);
		}

		public static ShareRecipeDialog NewInstance(Recipe recipe)
		{
			var result = new ShareRecipeDialog
			{
				Cancelable = true
			};

			// Only the shared flag and the URI are kept, not the recipe, so a recreated fragment
			// rebuilds its state from these arguments.
			var args = new Bundle();
			args.PutBoolean("IsShared", recipe.IsShared);
			args.PutString("ShareUri", recipe.ShareUri);

			result.Arguments = args;

			return result;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			isShared = Arguments.GetBoolean("IsShared");
			shareUri = Arguments.GetString("ShareUri");
		}

		public override Dialog OnCreateDialog(Bundle bundle)
		{
			base.OnCreateDialog(bundle);

			AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(Activity);

			// Get the layout inflater
			var inflater = Activity.LayoutInflater;

			// Inflate and set the layout for the dialog
			// Pass null as the parent view because its going in the dialog layout
			var layoutView = inflater.Inflate(Resource.Layout.ShareRecipeDialog, null);

			builder.SetView(layoutView);

			TextView lblSendALink = layoutView.FindViewById<TextView>(Resource.Id.lblSendALink);
			TextView lblSendALinkDescription = layoutView.FindViewById<TextView>(Resource.Id.lblSendALinkDescription);

			lblSendALink.Text = Localization.Core.AppResources.ShareRecipe_Send_a_link;
			lblSendALinkDescription.Text = Localization.Core.AppResources.ShareRecipe_Send_a_link_description;

			swtShareAsLink = layoutView.FindViewById<Switch>(Resource.Id.swt);

			// On first creation the switch starts on if the recipe is already shared or the app
			// setting prefers links; after recreation the switch keeps its restored state.
			if (bundle == null)
			{
				swtShareAsLink.Checked = isShared || AppSettings.ShareRecipeAsLink;
			}

			TextView lblUri = layoutView.FindViewById<TextView>(Resource.Id.lbl);
			lblUri.Text = shareUri;
			// The URI is shown only for a recipe that is already shared.
			lblUri.Visibility = (isShared ? ViewStates.Visible : ViewStates.Gone);

			builder.SetTitle(Localization.Core.AppResources.ShareRecipe_Share_Recipe);
			builder.SetPositiveButton(Localization.Core.AppResources.App_Share, ShareButtonPressed);

			// Stopping applies only to a shared recipe, so the neutral button is added only in
			// that case.
			if (isShared == true)
			{
				builder.SetNeutralButton(Localization.Core.AppResources.ShareRecipe_Stop_sharing, StopSharingbuttonPressed);
			}

			return (builder.Create());
		}

		public override void OnResume()
		{
			base.OnResume();

			// Tablets get a fixed width of 550 dp, and other devices use the full screen width.
			int width = (UI.IsTablet	? UI.DPtoPx(550)
										: UI.ScreenWidthPixels);

			WindowManagerLayoutParams layoutParams = Dialog.Window.Attributes;
			layoutParams.Width = width;
			Dialog.Window.Attributes = layoutParams;
		}

		private void ShareButtonPressed(object s, DialogClickEventArgs e)
		{
			if (listener != null)
			{
				// Passes the switch state so that the receiver knows whether to share as a link.
				listener.ShareRecipeDialogDismissed(this.Tag, ShareRecipeDialogResult.Share, swtShareAsLink.Checked);
			}
		}

		private void StopSharingbuttonPressed(object s, DialogClickEventArgs e)
		{
			if (listener != null)
			{
				listener.ShareRecipeDialogDismissed(this.Tag, ShareRecipeDialogResult.StopSharing, swtShareAsLink.Checked);
			}
		}
	
		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			this.listener = context as IShareRecipeDialogListener;
		}

		/// <summary>
		/// Because this is async void, callers cannot await it, and exceptions from the awaited
		/// calls are not returned to them; results other than Share and StopSharing do nothing.
		/// </summary>
		public static async void ShareRecipeDialogDismissed(Activity activity, Recipe recipe, 
			string scale, string tag, ShareRecipeDialogResult result, bool shareAsLink)
		{
			if (result == ShareRecipeDialogResult.Share)
			{
				bool shareIntentShown = await RecipeSharing.ShareRecipe(activity, recipe, shareAsLink);

				// A false result means no chooser should follow, so nothing more is shown.
				if (shareIntentShown)
				{
					ShowShareActivity(activity, recipe, scale, shareAsLink);
				}
			}
			else if (result == ShareRecipeDialogResult.StopSharing)
			{
				await RecipeSharing.StopSharing(recipe);
			}
		}

		private static void ShowShareActivity(Activity activity, Recipe recipe, 
			string scale, bool shareWithLink)
		{
			// Android share intent
			Intent shareIntent = new Intent();
			shareIntent.SetAction(Intent.ActionSend);
			shareIntent.SetType("text/plain");
			shareIntent.PutExtra(Intent.ExtraSubject, recipe.Title);
			shareIntent.PutExtra(ShareIntentFromGarnoLio, true);

			// Link mode sends only the share URI; otherwise the text is built from the recipe at
			// the given scale.
			if (shareWithLink)
			{
				//Share the link only
				shareIntent.PutExtra(Intent.ExtraText, recipe.ShareUri);
			}
			else
			{
				//Share recipe details as text
				shareIntent.PutExtra(Intent.ExtraText, RecipeFormat.GetTextDescription(recipe, scale));
			}

			// Wrapping the intent in a chooser shows the app picker under the localized title.
			activity.StartActivity(Intent.CreateChooser(shareIntent, Localization.Core.AppResources.RecipeView_Share_recipe_to));
		}

		#endregion
	}
}
