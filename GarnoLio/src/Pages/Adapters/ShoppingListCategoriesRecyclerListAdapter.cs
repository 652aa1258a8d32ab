/*
 * Lists shopping list categories by name in a RecyclerView that supports drag reordering and has
 * an edit button on each row. Drags reorder the shared ObservableCollection in OnItemMove, and
 * OnItemMoved passes the positions on to the IItemMoved instance. An edit click turns the row's
 * position into its ShoppingListCategory before calling the edit callback.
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
    public class ShoppingListCategoriesRecyclerListAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {
        private readonly Context context;
        private readonly IItemMoved itemMoved;
        /// <summary>
        /// The caller's collection, not a copy, so any reordering done here is visible to whoever
        /// passed it in.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ShoppingListCategory> list;
        private Action<ShoppingListCategory> editItemHandler;

        public ShoppingListCategoriesRecyclerListAdapter(Context context, IItemMoved itemMoved,
            System.Collections.ObjectModel.ObservableCollection<ShoppingListCategory> list,
            Action<ShoppingListCategory> editItemHandler)
        {
            this.context = context;
            this.itemMoved = itemMoved;
            this.list = list;
            this.editItemHandler = editItemHandler;
        }

        public void UpdateDataSet(System.Collections.ObjectModel.ObservableCollection<ShoppingListCategory> list)
        {
            this.list = list;
            NotifyDataSetChanged();
        }

        public override int ItemCount => list.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var vh = new ItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_shopping_list_reorder_single, parent, false));
            // Subscribed once at creation, so a recycled holder keeps a single handler.
            vh.EditItemEvent += BtnEditItem_Click;
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = (viewHolder as ItemViewHolder);
            var item = list[position];
            holder.shoppingListCategory = item;
            holder.txtName.Text = item.Name;
        }

        public bool OnItemMove(int from, int to)
        {
            // Removing and then inserting shifts the items in between: moving index 0 to 2 in
            // [X,Y,Z] gives [Y,Z,X]. Returning true accepts the move.
            var item = list[from];
            list.RemoveAt(from);
            list.Insert(to, item);

            NotifyItemMoved(from, to);

            return true;
        }

        public void OnItemMoved(int fromPosition, int toPosition)
        {
            // Passes both positions unchanged to the IItemMoved given at construction.
            itemMoved.Moved(fromPosition, toPosition);
        }

        private void BtnEditItem_Click(int pos)
        {
            // Indexes the current list, so the category matches the row's position after any
            // earlier drags.
            editItemHandler(list[pos]);
        }

        public class ItemViewHolder : RecyclerView.ViewHolder, IItemTouchHelperViewHolder
        {
            public View itemView;
            public ShoppingListCategory shoppingListCategory;
            public TextView txtName;
            public ImageButton btnEditItem;

            public delegate void EditItem(int pos);
            public EditItem EditItemEvent;

            public ItemViewHolder(View itemView) : base(itemView)
            {
                this.itemView = itemView;
                txtName = itemView.FindViewById<TextView>(Resource.Id.textName);

                btnEditItem = itemView.FindViewById<ImageButton>(Resource.Id.btnEditItem);
                btnEditItem.SetColorFilter(AppTheme.Instance.ImageButtonColour);
                btnEditItem.Alpha = 0.19607843f;
                btnEditItem.Click += BtnEditItem_Click;
            }

            private void BtnEditItem_Click(object sender, EventArgs e)
            {
                // AdapterPosition is taken at click time, so it reflects any moves made since the
                // row was bound.
                if (EditItemEvent != null)
                    EditItemEvent(AdapterPosition);
            }

            public void OnItemSelected()
            {
                // Highlights the row while it is being dragged; OnItemClear sets it back to
                // transparent.
                itemView.SetBackgroundColor(AppTheme.Instance.DragItemBackgroundColour);
            }

            public void OnItemClear()
            {
                itemView.SetBackgroundColor(Color.Transparent);
            }
        }
    }
}
