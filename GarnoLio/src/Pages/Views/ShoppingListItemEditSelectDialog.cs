/*
 * Lets the user choose one of the shopping list items that sit behind a single display row. The
 * item ids go into the arguments bundle as a string array; OnCreate turns them back into items
 * through ShoppingListItemRepository in the same order, and the list view's adapter shows that
 * list, so a tapped position indexes it directly. Tapping an item or pressing Cancel reports the
 * outcome to the IShoppingListItemEditSelectListener that OnAttach took from the host.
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
using GarnoLio.Pages.Adapters;
using System;
using System.Collections.Generic;
using System.Linq;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace GarnoLio.Pages.Views
{
	public class ShoppingListItemEditSelectDialog : DialogFragment
	{
		public const string DialogTag = "ShoppingListItemEditSelectDialog";
		private IShoppingListItemEditSelectListener listener;
		private List<ShoppingListItem> shoppingListItems;

		public static void Show (FragmentActivity activity, ShoppingListDisplayItem shoppingListDisplayItem)
		{
			ShoppingListItemEditSelectDialog.NewInstance (shoppingListDisplayItem).Show (activity.SupportFragmentManager, ShoppingListItemEditSelectDialog.DialogTag);
		}

		public static ShoppingListItemEditSelectDialog NewInstance (ShoppingListDisplayItem shoppingListDisplayItem)
		{
			var args = new Bundle ();

			// Ids keep the display item's order, and OnCreate rebuilds the list in that same
			// order.
			args.PutStringArray ("ShoppingListDisplayItemIds", shoppingListDisplayItem.ShoppingListItems.Select (sli => sli.Id).ToArray ());

			return new ShoppingListItemEditSelectDialog {
				Cancelable = true,
				Arguments = args
			};
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			var shoppingListItemRepository = new ShoppingListItemRepository ();
			// Runs again when the fragment is recreated, loading each item fresh from the
			// repository by its id.
			shoppingListItems = Arguments.GetStringArray ("ShoppingListDisplayItemIds").Select (id => shoppingListItemRepository.GetById (id)).ToList ();
		}

		public override Dialog OnCreateDialog (Bundle bundle)
		{
			base.OnCreateDialog (bundle);

			var builder = new AlertDialog.Builder (this.Activity);

			var view = Activity.LayoutInflater.Inflate (Resource.Layout.shopping_list_item_edit_select_dialog, null);
			builder.SetView (view);

			builder.SetTitle (Localization.Core.AppResources.ShoppingList_Select_shopping_list_item);
			// The positive slot carries the Cancel label; pressing it closes the dialog and
			// reports Cancel with no item.
			builder.SetPositiveButton (Localization.Core.AppResources.App_Cancel, new EventHandler<DialogClickEventArgs> (CancelPressed));

			var gridView = view.FindViewById<ListView> (Resource.Id.ShoppingListItemEditSelect_listItems);
			var adapter = new ShoppingListItemEditSelectItemsAdapter (this.Context, shoppingListItems);
			gridView.Adapter = adapter;
			gridView.ItemClick += gridView_ItemClick;

			return builder.Create ();

		}

		public override void OnResume ()
		{
			base.OnResume ();

			var lp = Dialog.Window.Attributes;
			lp.Width = Common.UI.IsTablet ? Common.UI.DPtoPx (550) : Common.UI.ScreenWidthPixels;
			Dialog.Window.Attributes = lp;
		}

		private void gridView_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// The adapter was built from shoppingListItems, so e.Position indexes it directly; for
			// example, tapping the first row picks shoppingListItems[0].
			var clickedItem = shoppingListItems [e.Position];

			if (listener != null) {
				listener.ShoppingListItemEditSelectDialogDismissed (Tag, ShoppingListItemEditSelectDialogResult.ItemSelected, clickedItem);

				// Dismiss sits inside the listener check, so when the host has no listener a tap
				// leaves the dialog open.
				Dismiss ();
			}
		}

		private void CancelPressed (object s, DialogClickEventArgs e)
		{
			if (listener != null) {
				listener.ShoppingListItemEditSelectDialogDismissed (Tag, ShoppingListItemEditSelectDialogResult.Cancel, null);
			}
		}

		#region Activity Method Overrides

		public override void OnAttach (Context context)
		{
			base.OnAttach (context);

			listener = context as IShoppingListItemEditSelectListener;
		}

		#endregion
	}
}
