/*
 * Shows each entry of an IEditableList as a row with the text at the same index of its Names list
 * and an edit button, and hands the row's item to the edit handler when that button is tapped.
 * GetView stores the bound item in a ViewHolder kept in the row's Tag, so one shared click handler
 * can recover the item from the tapped button instead of from a position. UpdateDataSet swaps the
 * list and asks the view to redraw.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.Common.Controls;

namespace GarnoLio.Pages.Adapters
{
	public class ListEditorListAdapter<T> : BaseAdapter
	{
		private readonly Context context;
		private IEditableList<T> editableList;
		private Action<T> editHandler;

		public ListEditorListAdapter(Context context, IEditableList<T> editableList, Action<T> editHandler)
		{
			this.context = context;
			this.editableList = editableList;
			this.editHandler = editHandler;
		}

		public void UpdateDataSet(IEditableList<T> editableList)
		{
			this.editableList = editableList;
			NotifyDataSetChanged();
		}

		public override int Count
		{
			// Rows are counted from List, but Names is read at the same positions, so Names needs
			// at least as many entries as List.
			get => editableList.List.Count;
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
				var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
				int resource = Resource.Layout.listitem_imported_grocerylist;

				convertView = layoutInflater.Inflate(resource, parent, false);

				viewHolder = new ViewHolder();
				viewHolder.txtDescription = convertView.FindViewById<TextView>(Resource.Id.txtDescription);
				viewHolder.btnEditItem = convertView.FindViewById<ImageButton>(Resource.Id.btnEdit);
				viewHolder.btnEditItem.SetColorFilter(AppTheme.Instance.ImageButtonColour);
				viewHolder.btnEditItem.Alpha = 0.19607843f;
				// The handler is subscribed only when the row is inflated, so a recycled row never
				// gets a second subscription.
				viewHolder.btnEditItem.Click += btnEditItem_Click;

				convertView.Tag = viewHolder;
			}
			else  // If this is a recycled view, just retrieve the stored attributes.
			{
				viewHolder = convertView.Tag as ViewHolder;
			}

			var item = editableList.List[position];
			// Rebound on every call so a recycled row's button acts on the item now shown, not the
			// one the row held before.
			viewHolder.item = item;
			var name = editableList.Names[position];
			viewHolder.txtDescription.Text = name;
			
			return convertView;
		}

		private void btnEditItem_Click(object sender, EventArgs e)
		{
			var button = (ImageButton)sender;
			// The edit button must be a direct child of the row root, whose Tag holds the
			// ViewHolder.
			var viewHolder = ((View)button.Parent).Tag as ViewHolder;
			editHandler(viewHolder.item);
		}

		private class ViewHolder : Java.Lang.Object
		{
			public T item;
			public TextView txtDescription;
			public ImageButton btnEditItem;

			public ViewHolder() { }
		}
	}
}
