/*
 * RecyclerView adapter that shows each SelectableItem as a tag cell whose colours reflect
 * IsSelected. A tap calls the handler with the item bound to that holder, not with its position.
 * Under a FlexboxLayoutManager each cell is set to grow and fill spare space in its row. Selection
 * state is only read here, so after a handler changes IsSelected the caller must notify the
 * adapter for the colours to update.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Content;
using System.Collections.ObjectModel;
using Android.Widget;
using GarnoLio.Core.DataModel;
using AndroidX.Core.Content;
using Google.Android.Flexbox;
using Android.Graphics;

namespace GarnoLio.Pages.Adapters
{
    public class SelectableItemAdapter : RecyclerView.Adapter
    {
        private readonly Context context;

        private ObservableCollection<SelectableItem> selectableItems;
        Action<SelectableItem> itemClickedHandler;

        public SelectableItemAdapter(Context context, ObservableCollection<SelectableItem> selectableItems, Action<SelectableItem> itemClickedHandler)
        {
            this.context = context;
            this.selectableItems = selectableItems;
            this.itemClickedHandler = itemClickedHandler;
        }

        public void UpdateDataSet(ObservableCollection<SelectableItem> selectableItems)
        {
            this.selectableItems = selectableItems;
            NotifyDataSetChanged();
        }

        public override int ItemCount => selectableItems.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.selectable_item_cell, parent, false);

            var viewHolder = new ItemViewHolder(itemView);

            var layoutParams = itemView.LayoutParameters as FlexboxLayoutManager.LayoutParams;
            if (layoutParams != null)
            {
                // FlexGrow 1 shares the leftover width of a row among its cells; under any other
                // layout manager the parameters are not Flexbox ones and this is skipped.
                layoutParams.FlexGrow = 1;
            }

            itemView.Click += (sender, e) =>
            {
                // AdapterPosition is -1 when the holder is not bound to an item at that moment,
                // such as while it is being removed, and such clicks are ignored.
                if (viewHolder.AdapterPosition != -1)
                {
                    // Copies the handler field into a local before the null check, so the value
                    // checked is the value called.
                    var itemClickedHandler = this.itemClickedHandler;
                    if (itemClickedHandler != null)
                    {
                        itemClickedHandler(viewHolder.selectableItem);
                    }
                }
            };

            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var itemViewHolder = viewHolder as ItemViewHolder;

            var selectableItem = selectableItems[position];
            itemViewHolder.selectableItem = selectableItem;

            itemViewHolder.txtItem.Text = selectableItem.Item;
            // Selected items get white text on the orange background, while unselected ones get
            // the description colour on the white background.
            itemViewHolder.txtItem.SetTextColor(selectableItem.IsSelected ? Color.White : new Color(ContextCompat.GetColor(context, Resource.Color.textDescriptionColor)));
            itemViewHolder.lnrBackground.SetBackgroundResource(selectableItem.IsSelected ? Resource.Drawable.tagBackgroundOraangeRadius5 : Resource.Drawable.tagBackgroundWhiteRadius5);
        }

        private class ItemViewHolder : RecyclerView.ViewHolder
        {
            public View itemView { get; }
            public SelectableItem selectableItem { get; set; }

            public LinearLayout lnrBackground { get; }
            public TextView txtItem { get; }

            public ItemViewHolder(View itemView) : base(itemView)
            {
                this.itemView = itemView;

                lnrBackground = itemView.FindViewById<LinearLayout>(Resource.Id.lnrBackground);
                txtItem = itemView.FindViewById<TextView>(Resource.Id.txtItem);
            }
        }
    }
}
