/*
 * Renders a flat list of help entries in which each cell shows either a group heading or an
 * ordinary item title, chosen by the entry's HelpItemType. Each cell layout holds both text views,
 * and GetView makes one visible and collapses the other. Cells are recycled through a ViewHolder
 * kept in the view's Tag, which also records the HelpItem last bound to that cell.
 */
using System;
using System.Collections.ObjectModel;
using Android.Content;
using Android.Views;
using Android.Widget;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters
{
	public class HelpItemsAdapter : BaseAdapter
	{
		private readonly Context context;
		/// <summary>
		/// Read on every Count and GetView call; this class does not listen for the collection's
		/// change events, so changes appear only when the list view refreshes.
		/// </summary>
		private ObservableCollection<HelpItem> list;

		public HelpItemsAdapter(
			Context context,
			ObservableCollection<HelpItem> list)
		{
			this.context = context;
			this.list = list;
		}

		public override int Count
		{
			get { return this.list.Count; }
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
				LayoutInflater inflater = (LayoutInflater)this.context.GetSystemService(Context.LayoutInflaterService);
				convertView = inflater.Inflate(Resource.Layout.cell_help_item, parent, false);
				viewHolder = new ViewHolder();
				viewHolder.txtGroup = convertView.FindViewById<TextView>(Resource.Id.txtGroup);
				viewHolder.txtItem = convertView.FindViewById<TextView>(Resource.Id.txtItem);
				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = convertView.Tag as ViewHolder;
			}

			HelpItem item = this.list[position];
			viewHolder.helpItem = item;

			// Both views are set in each branch because a recycled cell may have shown the other
			// type; a cell reused from a group row would otherwise keep its heading visible.
			if (item.HelpItemType == HelpItemType.Group)
			{
				viewHolder.txtGroup.Visibility = ViewStates.Visible;
				viewHolder.txtGroup.Text = item.Title;
				viewHolder.txtItem.Visibility = ViewStates.Gone;
			}
			else
			{
				viewHolder.txtItem.Visibility = ViewStates.Visible;
				viewHolder.txtItem.Text = item.Title;
				viewHolder.txtGroup.Visibility = ViewStates.Gone;
			}

			return convertView;
		}

		#region Helper classes

		private class ViewHolder : Java.Lang.Object
		{
			public HelpItem helpItem;
			public TextView txtGroup;
			public TextView txtItem;
		}

		#endregion
	}
}
