/*
 * Lists shopping list items by name and adds the item's recipe title beneath when it has one,
 * collapsing that line otherwise. Cells are inflated once and reused through a ViewHolder kept in
 * the view's Tag, which also records the item last bound to the cell. GetItem and GetItemId return
 * null and 0, so callers must read entries from the list they passed in.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;

using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters
{
	public class ShoppingListItemEditSelectItemsAdapter : BaseAdapter
	{
		private readonly Context context;
        /// <summary>
        /// Held by reference, and this class has no method to replace or refresh it, so a caller
        /// that changes the list must call NotifyDataSetChanged itself.
        /// </summary>
        private List<ShoppingListItem> list;

		public ShoppingListItemEditSelectItemsAdapter(
			Context context,
			List<ShoppingListItem> list)
		{
			this.context = context;
			this.list = list;
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			ViewHolder viewHolder;

			if (convertView == null)
			{
				LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
				convertView = inflater.Inflate(Resource.Layout.cell_shopping_list_items, parent, false);
				viewHolder = new ViewHolder();
				viewHolder.txtName = convertView.FindViewById<TextView>(Resource.Id.txtName);
				viewHolder.txtRecipeTitle = convertView.FindViewById<TextView>(Resource.Id.txtRecipeTitle);
				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = convertView.Tag as ViewHolder;
			}

            ShoppingListItem item = this.list[position];
			viewHolder.shoppingListItem = item;
			viewHolder.txtName.Text = item.Name;

			// The else branch hides the line explicitly because a reused cell may still show the
			// recipe title of the item it displayed before.
			if (item.HasRecipeTitle)
			{
				viewHolder.txtRecipeTitle.Visibility = ViewStates.Visible;
				viewHolder.txtRecipeTitle.Text = item.RecipeTitle;
			}
			else
			{
				viewHolder.txtRecipeTitle.Visibility = ViewStates.Gone;
			}

			return convertView;
		}

		public override int Count
		{
			get { return this.list.Count; }
		}

		#region Helper classes

		private class ViewHolder : Java.Lang.Object
		{
			public ShoppingListItem shoppingListItem;
			public TextView txtName;
			public TextView txtRecipeTitle;
		}

		#endregion
	}
}
