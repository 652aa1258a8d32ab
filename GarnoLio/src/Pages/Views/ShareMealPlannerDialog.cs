/*
 * Shows a dialog for the default meal planner that creates a share link, copies it, hands the
 * planner to the host for sending, or stops sharing. OnCreate loads the planner, and its IsShared
 * flag then decides the description, whether the link is shown, the positive button's label and
 * whether the neutral button can be seen. Results go back through the hosting context, which
 * OnAttach keeps only if it implements IShareMealPlannerDialogListener. The positive button's
 * handler is attached in OnStart rather than through the builder, so pressing it while the planner
 * is unshared leaves the dialog open for the new link.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using GarnoLio.Core.DataModel;
using System;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace GarnoLio.Pages.Views
{
	public class ShareMealPlannerDialog : DialogFragment
	{
		public const string DialogTag = "ShareMealPlannerDialog";
		private IShareMealPlannerDialogListener listener;
		private TextView txtDescription;
		private TextView txtShareUri;
		private TextView txtCopyLink;
		/// <summary>
		/// Set in OnCreate, which the fragment lifecycle runs before OnCreateDialog, so every view
		/// setup and handler below can read IsShared and ShareUri from it.
		/// </summary>
		MealPlanner mealPlanner;
		public static void Show (FragmentActivity activity)
		{
			ShareMealPlannerDialog.NewInstance ().Show (activity.SupportFragmentManager, ShareMealPlannerDialog.DialogTag);
		}

		public static ShareMealPlannerDialog NewInstance ()
		{
			// The bundle stays empty because the planner is always fetched again with
			// GetDefaultMealPlanner, including when the fragment is recreated.
			var args = new Bundle ();

			return new ShareMealPlannerDialog {
				Cancelable = true,
				Arguments = args
			};
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			mealPlanner = MealPlanner.GetDefaultMealPlanner ();
		}

		public override Dialog OnCreateDialog (Bundle bundle)
		{
			base.OnCreateDialog (bundle);

			var builder = new AlertDialog.Builder (this.Activity);

			var view = Activity.LayoutInflater.Inflate (Resource.Layout.share_meal_planner_dialog, null);
			builder.SetView (view);
			txtDescription = view.FindViewById<TextView> (Resource.Id.ShareMealPlanner_txtDescription);
			txtShareUri = view.FindViewById<TextView> (Resource.Id.ShareMealPlanner_txtShareUri);
			txtCopyLink = view.FindViewById<TextView> (Resource.Id.ShareMealPlanner_txtCopyLink);
			txtCopyLink.Click += txtCopyLink_Click;

			builder.SetTitle (Localization.Core.AppResources.ShareMealPlanner_Share_meal_planner);

			SetDescriptionAndLink ();

			// The null handler only creates the button; PositiveButtonPressed is attached to it in
			// OnStart, after the dialog exists and GetButton can return it.
			builder.SetPositiveButton (!mealPlanner.IsShared ? Localization.Core.AppResources.App_Create_link : Localization.Core.AppResources.App_Share, (EventHandler<DialogClickEventArgs>) null);
			builder.SetNeutralButton (Localization.Core.AppResources.App_Stop_sharing, new EventHandler<DialogClickEventArgs> (StopSharingbuttonPressed));

			return builder.Create ();
		}

		public override void OnStart ()
		{
			base.OnStart ();

			var positiveButton = (Dialog as AlertDialog).GetButton ((int)DialogButtonType.Positive);
			// Removing before adding keeps one handler when OnStart runs again, for example after
			// the app returns from the background; otherwise one tap would create or share twice.
			positiveButton.Click -= PositiveButtonPressed;
			positiveButton.Click += PositiveButtonPressed;

			var neutralButton = (Dialog as AlertDialog).GetButton ((int)DialogButtonType.Neutral);
			// Invisible hides Stop sharing but keeps its space in the button bar;
			// CreateLinkButtonPressed makes it visible once a link exists.
			neutralButton.Visibility = mealPlanner.IsShared ? ViewStates.Visible : ViewStates.Invisible;
		}

		public override void OnResume ()
		{
			base.OnResume ();

			var lp = Dialog.Window.Attributes;
			// Tablets get a fixed 550 dp width converted to pixels; other devices use the full
			// screen width.
			lp.Width = Common.UI.IsTablet ? Common.UI.DPtoPx (550) : Common.UI.ScreenWidthPixels;
			Dialog.Window.Attributes = lp;
		}

		#region Common Methods

		/// <summary>
		/// Shared planners show the link and the copy action; unshared ones show the create-link
		/// description and collapse both views with Gone.
		/// </summary>
		private void SetDescriptionAndLink ()
		{
			txtDescription.Text = !mealPlanner.IsShared ? Localization.Core.AppResources.ShareMealPlanner_Create_a_link_description : Localization.Core.AppResources.ShareMealPlanner_Use_this_link_description;
			txtShareUri.Text = mealPlanner.ShareUri;
			txtShareUri.Visibility = mealPlanner.IsShared ? ViewStates.Visible : ViewStates.Gone;
			txtCopyLink.Text = Localization.Core.AppResources.App_Copy_link;
			txtCopyLink.Visibility = mealPlanner.IsShared ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// Because the Click handler replaces the button's own listener, the dialog no longer
		/// closes by itself, which is why it stays open after creating a link and why the share
		/// branch calls Dismiss explicitly.
		/// </summary>
		private void PositiveButtonPressed (object sender, EventArgs e)
		{
			// Create if it doesn't already exist
			if (!mealPlanner.IsShared) {
				CreateLinkButtonPressed ();
				return;
			}

			// Otherwise, send the plan
			ShareButtonPressed ();
			Dialog.Dismiss ();
		}

		private async void CreateLinkButtonPressed ()
		{
			// The device's local time zone id is sent along with the planner; the dialog stays
			// open while this awaits.
			var result = await MealPlannerSharing.ShareMealPlanner (Context, mealPlanner, TimeZoneInfo.Local.Id);

			// Dialog is null if the fragment was dismissed during the await; a false result leaves
			// the current views and buttons as they are.
			if (!result || Dialog == null)
				return;

			// Refreshes the views from the planner, then relabels the positive button and shows
			// Stop sharing, matching what OnCreateDialog and OnStart set up for a shared planner.
			SetDescriptionAndLink ();
			(Dialog as AlertDialog).GetButton ((int)DialogButtonType.Positive).Text = Localization.Core.AppResources.App_Share;
			(Dialog as AlertDialog).GetButton ((int)DialogButtonType.Neutral).Visibility = ViewStates.Visible;
		}

		private void ShareButtonPressed ()
		{
			if (listener != null) {
				// Tag is the tag given to Show, normally DialogTag, so the host can tell which
				// dialog reported.
				listener.ShareMealPlannerDialogDismissed (Tag, ShareMealPlannerDialogResult.Share, mealPlanner);
			}
		}

		/// <summary>
		/// Attached through the builder, so the dialog closes on its own after this runs.
		/// </summary>
		private void StopSharingbuttonPressed (object s, DialogClickEventArgs e)
		{
			if (listener != null) {
				listener.ShareMealPlannerDialogDismissed (Tag, ShareMealPlannerDialogResult.StopSharing, mealPlanner);
			}
		}

		private void txtCopyLink_Click (object sender, EventArgs e)
		{
			ClipboardManager clipboard = (ClipboardManager)Android.App.Application.Context.GetSystemService (Context.ClipboardService);
			// Places ShareUri on the clipboard as plain text labelled "Text", then closes the
			// dialog.
			clipboard.PrimaryClip = ClipData.NewPlainText ("Text", mealPlanner.ShareUri);

			Dialog.Dismiss ();
		}

		#endregion

		#region Activity Method Overrides

		public override void OnAttach (Context context)
		{
			base.OnAttach (context);

			// Stays null when the host does not implement the interface, and then Share and Stop
			// sharing report nothing.
			listener = context as IShareMealPlannerDialogListener;
		}

		#endregion
	}
}
