/*
 * Autocomplete suggestions for shopping list item names, where each row can be picked or deleted.
 * SuggestionsFilter asks ShoppingListCategoryItemCollection for suggestions matching the typed
 * text and publishes them into MatchItems, which Count and GetView read. Tapping a row's name
 * passes its text to the select handler. Tapping its delete button removes the entry from
 * MatchItems, refreshes the list, and then passes the text to the delete handler. Both handlers
 * find the tapped row's text through the ViewHolder stored in the parent view's Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content;

using GarnoLio.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters
{
	public class ShoppingListItemAutoCompleteArrayAdapter : ArrayAdapter
	{
        private readonly Context context;
		/// <summary>
		/// Supplied by the caller and invoked with the suggestion text when a row's name is tapped.
		/// </summary>
		private Action<string> selectHandler;
		private Action<string> deleteHandler;
		private Filter filter;

		/// <summary>
		/// PublishResults sets this to null when filtering produced no values; Count treats that as
		/// zero rows.
		/// </summary>
		public List<string> MatchItems;

		public ShoppingListItemAutoCompleteArrayAdapter(
			Activity context,
			int txtViewResourceId,
			Action<string> selectHandler,
			Action<string> deleteHandler) : base (context, txtViewResourceId)
		{
			this.context = context;
			this.selectHandler = selectHandler;
			this.deleteHandler = deleteHandler;
			this.filter = new SuggestionsFilter(this);
			this.MatchItems = new List<string>();
		}

		public override Filter Filter
		{
			get { return this.filter; }
		}

		public override int Count
		{
			get
			{
				if (this.MatchItems == null)
				{
					return 0;
				}

				return this.MatchItems.Count;
			}
		}

		/// <summary>
		/// Returns null for every position, so a selection is reported through the row click
		/// handlers rather than through the item.
		/// </summary>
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
				LayoutInflater inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
				convertView = inflater.Inflate(Resource.Layout.cell_shopping_list_items_autocomplete, parent, false);
				viewHolder = new ViewHolder();

				viewHolder.txtName = convertView.FindViewById<TextView>(Resource.Id.txtName);
				viewHolder.btnDeleteItem = convertView.FindViewById<ImageButton>(Resource.Id.btnDeleteItem);
				viewHolder.btnDeleteItem.SetColorFilter(AppTheme.Instance.ImageButtonColour);

				// Handlers are attached only when a cell is inflated, so a recycled cell never
				// gains a second subscription; they read the current item from the ViewHolder at
				// click time instead of capturing it.
				viewHolder.txtName.Click += TxtName_Click;
				viewHolder.btnDeleteItem.Click += btnDeleteItem_Click;

				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = convertView.Tag as ViewHolder;
			}

			string item = this.MatchItems[position];
			// The text is saved on the holder so the click handlers can tell which suggestion a
			// recycled cell currently shows.
			viewHolder.item = item;
			viewHolder.txtName.Text = item;

			return convertView;
		}

		#region Event Handlers

		private void TxtName_Click(object sender, EventArgs e)
		{
			// Relies on the name view being a direct child of the inflated cell root, whose Tag
			// holds the ViewHolder.
			string item = (((sender as View).Parent as View).Tag as ViewHolder).item;
			selectHandler(item);
		}

		private void btnDeleteItem_Click(object sender, EventArgs e)
		{
			string item = (((sender as View).Parent as View).Tag as ViewHolder).item;
			// List.Remove drops only the first equal entry, so with duplicate suggestions only one
			// row disappears.
			this.MatchItems.Remove(item);
			this.NotifyDataSetChanged();
			deleteHandler(item);
		}

		#endregion

		#region Helper classes

		private class ViewHolder : Java.Lang.Object
		{
			public string item;
			public TextView txtName;
			public ImageButton btnDeleteItem;
		}

		private class SuggestionsFilter : Filter
		{
			ShoppingListItemAutoCompleteArrayAdapter customAdapter;

			public SuggestionsFilter(ShoppingListItemAutoCompleteArrayAdapter adapter) : base()
			{
				this.customAdapter = adapter;
			}

			protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
			{
				FilterResults results = new FilterResults();

				if (constraint != null)
				{
					string searchTerm = constraint.ToString();

					// Each suggestion is wrapped as a Java string because FilterResults.Values
					// carries a Java object.
					var matchItems = ShoppingListCategoryItemCollection.Instance.GetAutoSuggestItems(searchTerm).ToList().Select(m => new Java.Lang.String(m)).ToArray();

					results.Values = matchItems;
					results.Count = matchItems.Length;
				}

				return results;
			}

			protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
			{
                // A null Values, as after a null constraint, leaves MatchItems null rather than
                // empty; otherwise a fresh List is built so the delete handler can remove entries
                // from it.
                customAdapter.MatchItems = results.Values != null ? new List<string>((string[])results.Values) : null;
				customAdapter.NotifyDataSetChanged();
			}
		}

		#endregion
	}
}
