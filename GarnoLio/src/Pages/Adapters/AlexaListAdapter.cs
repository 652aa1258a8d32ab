/*
 * Shows each shopping list as a row with its name and a switch that says whether the list syncs to
 * an external list. GetView inflates a row once and caches its views in a ViewHolder kept in the
 * row's Tag. On every call it rebinds that holder to the list at the current position. When the
 * user flips the switch, the click handler finds the holder through the row, writes the switch
 * state onto the bound ShoppingList, and passes that list to the callback given to the
 * constructor.
 */
using Android.Content;
using Android.Widget;
using Android.Views;
using System.Collections.Generic;
using GarnoLio.Core.DataModel;
using System;

namespace GarnoLio.Pages.Adapters
{
    public class AlexaListAdapter : BaseAdapter
    {
        private readonly Context context;
        private List<ShoppingList> shoppingLists;
        /// <summary>
        /// Called after a switch click, with the ShoppingList whose flag was just changed in place.
        /// </summary>
        private Action<ShoppingList> isSyncedToExternalListChanged;

        public AlexaListAdapter(Context context, List<ShoppingList> shoppingLists, Action<ShoppingList> isSyncedToExternalListChanged)
        {
            this.context = context;
            this.shoppingLists = shoppingLists;
            this.isSyncedToExternalListChanged = isSyncedToExternalListChanged;
        }
        /// <summary>
        /// Sets the data the adapter should use to update the dataset
        /// </summary>
        public void UpdateDataSet(List<ShoppingList> shoppingLists)
        {
            // Count and GetView read this field directly, so the new list takes effect on the
            // redraw that NotifyDataSetChanged requests.
            this.shoppingLists = shoppingLists;
            this.NotifyDataSetChanged();
        }
        public override int Count
        {
            get { return this.shoppingLists.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
        
        public override long GetItemId(int position)
        {
            // Could get read of this and the GetItem, but might be better to have them anyway
            return 0;
        }

        private class ViewHolder : Java.Lang.Object
        {
            public ShoppingList shoppingList;
            public TextView txtName;
            public Switch swtIsSyncedToExternalList;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                convertView = ((LayoutInflater)this.context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.ListRow_ShoppingListSelect_Alexa, parent, false);

                holder = new ViewHolder();
                holder.txtName = convertView.FindViewById<TextView>(Resource.Id.txtName);
                holder.swtIsSyncedToExternalList = convertView.FindViewById<Switch>(Resource.Id.swtIsSyncedToExternalList);
                // The handler is attached only when the row is first inflated, so a recycled row
                // keeps a single subscription.
                holder.swtIsSyncedToExternalList.Click += SwtIsSyncedToExternalList_Click;

                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }
            // Rebinding on every call lets the shared click handler act on whichever list the
            // recycled row now shows.
            holder.shoppingList = this.shoppingLists[position];

            holder.txtName.Text = holder.shoppingList.Name;
            // Only a value equal to true turns the switch on.
            holder.swtIsSyncedToExternalList.Checked = holder.shoppingList.IsSyncedToExternalList == true;

            return convertView;
        }

        private void SwtIsSyncedToExternalList_Click(object sender, EventArgs e)
        {
            // This lookup relies on the switch being a direct child of the row root that carries
            // the ViewHolder in its Tag; nesting the switch deeper in the layout would make it
            // miss.
            ViewHolder holder = ((sender as View).Parent as View).Tag as ViewHolder;
            var shoppingList = holder.shoppingList;
            // The list is changed before the callback runs, so the callback sees the new value.
            shoppingList.IsSyncedToExternalList = holder.swtIsSyncedToExternalList.Checked;
            isSyncedToExternalListChanged.Invoke(shoppingList);
        }
    }
}
