/*
 * Edits a shopping list category's name, or deletes it, through a copy of the stored category. The
 * category id travels in the arguments bundle; OnCreate looks it up in
 * ShoppingListCategoryCollection, copies it into a new ShoppingListCategory and keeps the copy, so
 * typed text reaches stored data only through SaveShoppingListCategoryFromEdit or
 * DeleteShoppingListCategoryFromEdit. Save, the keyboard's Done or Enter, and Delete each finish
 * by notifying the IShoppingListCategoryEditDialogListener that OnAttach took from the host.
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
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace GarnoLio.Pages.Views
{
	public class ShoppingListCategoryEditDialog : DialogFragment
	{
		public const string DialogTag = "ShoppingListCategoryEditDialog";
		private IShoppingListCategoryEditDialogListener listener;
		private EditText txtName;
		private string pageTitleText;
		private ShoppingListCategory editingShoppingListCategory;

		public string PageTitleText {
			get { return pageTitleText; }
			set { pageTitleText = value; }
		}

		public ShoppingListCategory EditingShoppingListCategory {
			get { return editingShoppingListCategory; }
			set { editingShoppingListCategory = value; }
		}

		public static void Show (FragmentActivity activity, ShoppingListCategory ShoppingListCategory)
		{
			ShoppingListCategoryEditDialog.NewInstance (ShoppingListCategory).Show (activity.SupportFragmentManager, ShoppingListCategoryEditDialog.DialogTag);
		}

		public static ShoppingListCategoryEditDialog NewInstance (ShoppingListCategory ShoppingListCategory)
		{
			var args = new Bundle ();

			// Only the id is stored, so a recreated fragment can look the category up again in
			// OnCreate.
			args.PutString ("ShoppingListCategoryId", ShoppingListCategory.Id);

			return new ShoppingListCategoryEditDialog {
				Cancelable = true,
				Arguments = args
			};
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			var shoppingListCategory = ShoppingListCategoryCollection.Instance.GetById (Arguments.GetString ("ShoppingListCategoryId"));
			var shoppingListCategoryCopy = new ShoppingListCategory ();
			// Working on a copy keeps the collection's category unchanged until the save or delete
			// call runs on the copy.
			shoppingListCategoryCopy.CopyFrom (shoppingListCategory);

			PageTitleText = Localization.Core.AppResources.ShoppingList_Edit_category;
			EditingShoppingListCategory = shoppingListCategoryCopy;
		}

		public override Dialog OnCreateDialog (Bundle bundle)
		{
			base.OnCreateDialog (bundle);

			var builder = new AlertDialog.Builder (this.Activity);

			var view = Activity.LayoutInflater.Inflate (Resource.Layout.shopping_list_category_edit_dialog, null);
			builder.SetView (view);

			view.FindViewById<TextView> (Resource.Id.ShoppingListCategoryEdit_txtCategory).Text = Localization.Core.AppResources.ShoppingList_Category;
			txtName = view.FindViewById<EditText> (Resource.Id.ShoppingListCategoryEdit_txtName);
			txtName.EditorAction += editText_EditorAction;
			txtName.SetOnKeyListener (new IgnoreEnterKeyListener ());

			// The bundle is null only on first creation; when recreated, the EditText restores
			// what the user had typed and is not overwritten.
			if (bundle == null) {
				txtName.Text = EditingShoppingListCategory.Name;
			}

			builder.SetTitle (PageTitleText);
			builder.SetPositiveButton (Localization.Core.AppResources.App_Save, new EventHandler<DialogClickEventArgs> (SaveButtonPressed));
			builder.SetNeutralButton (Localization.Core.AppResources.App_Delete, new EventHandler<DialogClickEventArgs> (DeleteButtonPressed));

			return builder.Create ();
		}

		public override void OnResume ()
		{
			base.OnResume ();

			var lp = Dialog.Window.Attributes;
			// The width is the smaller of 400 dp and the screen width, so on a screen narrower
			// than 400 dp the dialog fills the width.
			lp.Width = Math.Min (Common.UI.DPtoPx (400), Common.UI.ScreenWidthPixels);
			Dialog.Window.Attributes = lp;
		}

		/// <summary>
		/// Monitors the text box for changes, to process special keyboard buttons, like "Done" or "Enter".
		/// </summary>
		private void editText_EditorAction (object sender, TextView.EditorActionEventArgs e)
		{
			e.Handled = false;
			// Done comes from the soft keyboard; a hardware Enter arrives as ImeNull with a key
			// event, and only its Down action is taken so one press saves once, not on both down
			// and up.
			if (e.ActionId == ImeAction.Done || (e.ActionId == ImeAction.ImeNull && e.Event.Action == KeyEventActions.Down)) {
				// SaveButtonPressed is async void, so control comes back and Dismiss runs once the
				// save reaches its first pending await, not after it finishes.
				SaveButtonPressed (null, null);
				e.Handled = true;
				// Needed here because no dialog button was pressed, so nothing else closes the
				// dialog.
				Dismiss ();
			}
		}

		private async void SaveButtonPressed (object s, DialogClickEventArgs e)
		{
			// The typed name goes onto the copy before the check; a blank or whitespace name
			// returns without saving or notifying, though a Save button press still closes the
			// dialog.
			EditingShoppingListCategory.Name = txtName.Text;

			if (String.IsNullOrWhiteSpace (EditingShoppingListCategory.Name))
				return;

			await EditingShoppingListCategory.SaveShoppingListCategoryFromEdit ();

			if (listener != null) {
				listener.ShoppingListCategoryEditDialogDismissed ();
			}
		}

		private async void DeleteButtonPressed (object s, DialogClickEventArgs e)
		{
			// Deletion is requested through the copy, which carries the same Id as the stored
			// category.
			await EditingShoppingListCategory.DeleteShoppingListCategoryFromEdit ();

			if (listener != null) {
				listener.ShoppingListCategoryEditDialogDismissed ();
			}
		}

		#region Activity Methods Overrides

		public override void OnAttach (Context context)
		{
			base.OnAttach (context);

			listener = context as IShoppingListCategoryEditDialogListener;
		}

		#endregion
	}
}
