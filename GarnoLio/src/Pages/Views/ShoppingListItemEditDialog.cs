/*
 * Edits a shopping list item's name and category, or deletes the item. OnCreate loads the
 * user-selectable categories, reads the item by the id from the arguments, and preselects the
 * category that GetNearestShoppingListCategoryByName returns for the item's name. OnCreateDialog
 * fills a spinner with those category names in the same order, so a spinner position is always an
 * index into ShoppingListCategories. Saving writes the typed name onto the loaded item and passes
 * the chosen category; deleting removes that item; both then notify the
 * IShoppingListItemEditDialogListener that OnAttach took from the host.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace GarnoLio.Pages.Views
{
	public class ShoppingListItemEditDialog : DialogFragment
	{
		public const string DialogTag = "ShoppingListItemEditDialog";
		private IShoppingListItemEditDialogListener listener;
		private EditText txtName;
		private Spinner cboCategories;
		private string pageTitleText;
		private ShoppingListItem editingShoppingListItem;
		private ShoppingListCategory selectedShoppingListCategory;
		/// <summary>
		/// Its order must match the spinner's entries, since SaveButtonPressed reads this list by
		/// the spinner's selected position.
		/// </summary>
		private List<ShoppingListCategory> shoppingListCategories;

		public string PageTitleText {
			get { return pageTitleText; }
			set { pageTitleText = value; }
		}

		public ShoppingListItem EditingShoppingListItem {
			get { return editingShoppingListItem; }
			set { editingShoppingListItem = value; }
		}

		public ShoppingListCategory SelectedShoppingListCategory {
			get { return selectedShoppingListCategory; }
			set { selectedShoppingListCategory = value; }
		}

		public List<ShoppingListCategory> ShoppingListCategories {
			get { return shoppingListCategories; }
			set { shoppingListCategories = value; }
		}

		public static void Show (FragmentActivity activity, ShoppingListItem shoppingListItem)
		{
			ShoppingListItemEditDialog.NewInstance (shoppingListItem).Show (activity.SupportFragmentManager, ShoppingListItemEditDialog.DialogTag);
		}

		public static ShoppingListItemEditDialog NewInstance (ShoppingListItem shoppingListItem)
		{
			var args = new Bundle ();

			args.PutString ("ShoppingListItemId", shoppingListItem.Id);

			return new ShoppingListItemEditDialog {
				Cancelable = true,
				Arguments = args
			};
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Retrieve categories
			ShoppingListCategories = ShoppingListCategoryCollection.Instance.UserSelectableList.ToList ();

			// The name is later written onto this object returned by GetById; no copy is made in
			// this class.
			var shoppingListItem = new ShoppingListItemRepository ().GetById (Arguments.GetString ("ShoppingListItemId"));
			var shoppingListCategory = ShoppingListCategoryItemCollection.Instance.GetNearestShoppingListCategoryByName (shoppingListItem.Name);

			// Precondition: the nearest category must be one of the user-selectable ones, as First
			// throws InvalidOperationException when nothing matches.
			SelectedShoppingListCategory = ShoppingListCategories.First (slc => slc.Id == shoppingListCategory.Id);

			PageTitleText = Localization.Core.AppResources.ShoppingList_Edit_shopping_list_item;
			EditingShoppingListItem = shoppingListItem;
		}

		public override Dialog OnCreateDialog (Bundle bundle)
		{
			base.OnCreateDialog (bundle);

			var builder = new AlertDialog.Builder (this.Activity);

			var view = Activity.LayoutInflater.Inflate (Resource.Layout.shopping_list_item_edit_dialog, null);
			builder.SetView (view);

			view.FindViewById<TextView> (Resource.Id.ShoppingListItemEdit_txtItem).Text = Localization.Core.AppResources.ShoppingList_Item;
			view.FindViewById<TextView> (Resource.Id.ShoppingListItemEdit_txtCategory).Text = Localization.Core.AppResources.ShoppingList_Category;
			txtName = view.FindViewById<EditText> (Resource.Id.ShoppingListItemEdit_txtName);
			txtName.EditorAction += editText_EditorAction;
			txtName.SetOnKeyListener (new IgnoreEnterKeyListener ());

			cboCategories = view.FindViewById<Spinner> (Resource.Id.ShoppingListItemEdit_cboCategories);
			// The names are projected from ShoppingListCategories in order, so entry i of the
			// adapter is category i of the list.
			var adapter = new ArrayAdapter<string> (this.Activity, Resource.Layout.custom_spinner_category, ShoppingListCategories.Select (slc => slc.Name).ToList ());
			adapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
			cboCategories.Adapter = adapter;

			if (bundle == null) {
				txtName.Text = EditingShoppingListItem.Name;
				// The item found above came out of this same list, so IndexOf locates it and the
				// spinner opens on that category; after recreation the spinner keeps the user's
				// choice.
				cboCategories.SetSelection (ShoppingListCategories.IndexOf (SelectedShoppingListCategory));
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
			// The width is the smaller of 400 dp and the screen width.
			lp.Width = Math.Min (Common.UI.DPtoPx (400), Common.UI.ScreenWidthPixels);
			Dialog.Window.Attributes = lp;
		}

		public override void OnStart ()
		{
			base.OnStart ();
		}

		public override void OnStop ()
		{
			base.OnStop ();
		}

		/// <summary>
		/// Monitors the text box for changes, to process special keyboard buttons, like "Done" or "Enter".
		/// </summary>
		private void editText_EditorAction (object sender, TextView.EditorActionEventArgs e)
		{
			e.Handled = false;
			// Done from the soft keyboard or a hardware Enter (ImeNull with a key event) saves;
			// only the Down action counts, so one press saves once.
			if (e.ActionId == ImeAction.Done || (e.ActionId == ImeAction.ImeNull && e.Event.Action == KeyEventActions.Down)) {
				// SaveButtonPressed is async void, so Dismiss runs once the save reaches its first
				// pending await.
				SaveButtonPressed (null, null);
				e.Handled = true;
				Dismiss ();
			}
		}

		private async void SaveButtonPressed (object s, DialogClickEventArgs e)
		{
			// A blank or whitespace name returns before the category is read, so nothing is saved
			// and the listener is not called.
			EditingShoppingListItem.Name = txtName.Text;

			if (String.IsNullOrWhiteSpace (EditingShoppingListItem.Name))
				return;

			// The spinner position maps straight to the list; for example, position 2 selects
			// ShoppingListCategories[2].
			SelectedShoppingListCategory = ShoppingListCategories [cboCategories.SelectedItemPosition];
			await EditingShoppingListItem.SaveEditedShoppingListItem (SelectedShoppingListCategory);

			if (listener != null) {
				listener.ShoppingListItemEditDialogDismissed ();
			}
		}

		private async void DeleteButtonPressed (object s, DialogClickEventArgs e)
		{
			// DeleteShoppingListItems takes a list, so the single item is wrapped in one.
			await ShoppingListItem.DeleteShoppingListItems (new List<ShoppingListItem> () { EditingShoppingListItem });

			if (listener != null) {
				listener.ShoppingListItemEditDialogDismissed ();
			}
		}

		#region Activity Methods Overrides

		public override void OnAttach (Context context)
		{
			base.OnAttach (context);

			listener = context as IShoppingListItemEditDialogListener;
		}

		#endregion
	}
}
