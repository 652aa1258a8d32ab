/*
 * Lists shopping lists by name in a RecyclerView whose only interaction is drag reordering, with
 * no buttons or click callbacks. OnItemMove reorders the caller's ObservableCollection and
 * animates the row. OnItemMoved passes the positions on to the IItemMoved instance. Each holder
 * tints its row while it is dragged and clears the tint afterwards.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters
{
    public class ShoppingListReorderRecyclerListAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {
        private readonly Context context;
        private readonly IItemMoved itemMoved;
        private System.Collections.ObjectModel.ObservableCollection<ShoppingList> list;

        public ShoppingListReorderRecyclerListAdapter(Context context, IItemMoved itemMoved,
            System.Collections.ObjectModel.ObservableCollection<ShoppingList> list)
        {
            this.context = context;
            this.itemMoved = itemMoved;
            this.list = list;
        }

        public void UpdateDataSet(System.Collections.ObjectModel.ObservableCollection<ShoppingList> list)
        {
            // Replaces the collection reference and rebinds every row; later moves reorder the new
            // collection.
            this.list = list;
            NotifyDataSetChanged();
        }

        public override int ItemCount => list.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new ItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_shopping_list_reorder, parent, false));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = (viewHolder as ItemViewHolder);
            var item = list[position];
            holder.shoppingList = item;
            holder.txtName.Text = item.Name;
        }

        public bool OnItemMove(int from, int to)
        {
            // Removes the item, then inserts it at the destination: moving from 1 to 3 in
            // [A,B,C,D] gives [A,C,D,B]. NotifyItemMoved keeps the view in step, and returning
            // true signals that the move was applied.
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

        public class ItemViewHolder : RecyclerView.ViewHolder, IItemTouchHelperViewHolder
        {
            public View itemView;
            public ShoppingList shoppingList;
            public TextView txtName;

            public ItemViewHolder(View itemView) : base(itemView)
            {
                this.itemView = itemView;
                txtName = itemView.FindViewById<TextView>(Resource.Id.textName);
            }

            public void OnItemSelected()
            {
                // Marks the row picked up for dragging with the theme's drag colour; OnItemClear
                // resets it to transparent.
                itemView.SetBackgroundColor(AppTheme.Instance.DragItemBackgroundColour);
            }

            public void OnItemClear()
            {
                itemView.SetBackgroundColor(Color.Transparent);
            }
        }
    }
}
