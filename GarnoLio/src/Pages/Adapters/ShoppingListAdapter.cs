/*
 * Supplies shopping list names to a spinner, using one layout for the closed spinner and the
 * platform's simple drop-down item layout for the open list. Both paths go through CreateView,
 * which writes the list's Name into a TextView. UpdateDataSet swaps the collection and refreshes
 * the spinner.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.ObjectModel;
using Android.Graphics;
using GarnoLio.Core.DataModel;
using GarnoLio.Common;
using Android.Text;

namespace GarnoLio.Pages.Adapters
{
	public class ShoppingListAdapter : BaseAdapter
	{
		private readonly Context context;
		private ObservableCollection<ShoppingList> list;

		public ShoppingListAdapter(Context context, ObservableCollection<ShoppingList> list)
		{
			this.context = context;
			this.list = list;
		}
		
		public void UpdateDataSet(ObservableCollection<ShoppingList> list)
		{
			this.list = list;
			NotifyDataSetChanged();
		}

		public override int Count
		{
			get => list.Count;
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
			return CreateView(position, convertView, parent, Resource.Layout.spinner_shoppinglist);
		}

		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			return CreateView(position, convertView, parent, Android.Resource.Layout.SimpleSpinnerDropDownItem);
		}

		private View CreateView(int position, View convertView, ViewGroup parent, int resource)
		{
			if (convertView == null)
			{
				var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
				convertView = layoutInflater.Inflate(resource, parent, false);
				// Both layouts must have a TextView as their root, since the row view itself holds
				// the text and no separate ViewHolder is kept.
				convertView = (TextView)convertView;
			}

			var shoppingList = list[position];

			var viewHolder = (convertView as TextView);
			// A recycled view is written again on every call, so it always shows the name at the
			// requested position.
			viewHolder.Text = shoppingList.Name;

			return convertView;
		}
	}
}
