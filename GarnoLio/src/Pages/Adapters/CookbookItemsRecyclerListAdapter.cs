/*
 * Binds an ObservableCollection of CookbookItem to a RecyclerView, one row per item with its
 * description and either an edit or a delete button. Each view holder reports a button click with
 * its current adapter position, and the adapter passes that index to the edit or delete callback
 * given at construction. Drag moves reorder the shared collection in OnItemMove, and OnItemMoved
 * passes the positions on to the IItemMoved instance. While a row is being dragged its holder
 * highlights it, then clears the highlight.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters
{
    public class CookbookItemsRecyclerListAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {
        private readonly Context context;
        private readonly IItemMoved itemMoved;
        /// <summary>
        /// The field holds the caller's collection, not a copy, so OnItemMove reorders the caller's
        /// own list and raises its CollectionChanged notifications.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CookbookItem> list;
        private Action<int> editItemHandler;
        private Action<int> deleteItemHandler;

        public CookbookItemsRecyclerListAdapter(Context context, IItemMoved itemMoved,
            System.Collections.ObjectModel.ObservableCollection<CookbookItem> list,
            Action<int> editItemHandler, Action<int> deleteItemHandler)
        {
            this.context = context;
            this.itemMoved = itemMoved;
            this.list = list;
            this.editItemHandler = editItemHandler;
            this.deleteItemHandler = deleteItemHandler;
        }

        public void UpdateDataSet(System.Collections.ObjectModel.ObservableCollection<CookbookItem> list)
        {
            // Swaps in a new collection and rebinds every row; later moves act on this new
            // instance.
            this.list = list;
            NotifyDataSetChanged();
        }

        public override int ItemCount => list.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var vh = new ItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_cookbook_item, parent, false));
            // Subscribed once per created holder rather than on each bind, so a recycled holder
            // keeps a single handler.
            vh.EditItemEvent += BtnEditItem_Click;
            vh.DeleteItemEvent += BtnDeleteItem_Click;
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = (viewHolder as ItemViewHolder);
            var item = list[position];
            holder.cookbookItem = item;
            holder.txtDescription.Text = item.Description;
            // Text pages are shown bold and other item types normal; the style is set on every
            // bind because a recycled view keeps the style it had before.
            holder.txtDescription.SetTypeface(null,
                item.ItemType == CookbookItemType.TextPage ? TypefaceStyle.Bold : TypefaceStyle.Normal);
            // Only recipes get the delete button and only non-recipe items get the edit button, so
            // each row shows exactly one of the two.
            holder.btnDeleteItem.Visibility = item.ItemType == CookbookItemType.Recipe ? ViewStates.Visible : ViewStates.Gone;
            holder.btnEditItem.Visibility = item.ItemType == CookbookItemType.Recipe ? ViewStates.Gone : ViewStates.Visible;
        }

        public bool OnItemMove(int from, int to)
        {
            // Removes the item, then reinserts it at the target index: moving from 3 to 1 in
            // [A,B,C,D] takes out D and inserts it at 1, giving [A,D,B,C]. NotifyItemMoved then
            // animates only that row, and returning true accepts the move.
            var item = list[from];
            list.RemoveAt(from);
            list.Insert(to, item);

            NotifyItemMoved(from, to);

            return true;
        }

        public void OnItemMoved(int fromPosition, int toPosition)
        {
            // Passes both positions unchanged to the IItemMoved given at construction; the
            // collection is not touched here.
            itemMoved.Moved(fromPosition, toPosition);
        }

        private void BtnEditItem_Click(int pos)
        {
            // Passes the row position, not the item, so the handler has to index the current
            // collection itself.
            editItemHandler(pos);
        }

        private void BtnDeleteItem_Click(int pos)
        {
            deleteItemHandler(pos);
        }

        public class ItemViewHolder : RecyclerView.ViewHolder, IItemTouchHelperViewHolder
        {
            public View itemView;
            public CookbookItem cookbookItem;
            public TextView txtDescription;
            public ImageButton btnEditItem;
            public ImageButton btnDeleteItem;

            public delegate void EditItem(int pos);
            public EditItem EditItemEvent;
            public delegate void DeleteItem(int pos);
            public DeleteItem DeleteItemEvent;

            public ItemViewHolder(View itemView) : base(itemView)
            {
                this.itemView = itemView;
                txtDescription = itemView.FindViewById<TextView>(Resource.Id.textDescription);

                btnEditItem = itemView.FindViewById<ImageButton>(Resource.Id.btnEditItem);
                btnEditItem.SetColorFilter(AppTheme.Instance.ImageButtonColour);
                btnEditItem.Alpha = 0.19607843f;
                btnEditItem.Click += BtnEditItem_Click;

                btnDeleteItem = itemView.FindViewById<ImageButton>(Resource.Id.btnDeleteItem);
                btnDeleteItem.SetColorFilter(AppTheme.Instance.ImageButtonColour);
                btnDeleteItem.Alpha = 0.19607843f;
                btnDeleteItem.Click += BtnDeleteItem_Click;
            }

            private void BtnEditItem_Click(object sender, EventArgs e)
            {
                // AdapterPosition is read at click time rather than stored at bind, so it reflects
                // rows moved since the holder was bound.
                if (EditItemEvent != null)
                    EditItemEvent(AdapterPosition);
            }

            private void BtnDeleteItem_Click(object sender, EventArgs e)
            {
                if (DeleteItemEvent != null)
                    DeleteItemEvent(AdapterPosition);
            }

            public void OnItemSelected()
            {
                // Tints the row while it is picked up for dragging; OnItemClear restores a
                // transparent background.
                itemView.SetBackgroundColor(AppTheme.Instance.DragItemBackgroundColour);
            }

            public void OnItemClear()
            {
                itemView.SetBackgroundColor(Color.Transparent);
            }
        }
    }
}
