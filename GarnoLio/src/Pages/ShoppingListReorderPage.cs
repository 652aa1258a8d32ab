/*
 * Lets the user drag shopping lists into a new order and saves the result right away. OnCreate
 * copies the lists into EditableList, hands that collection to the adapter, and attaches an
 * ItemTouchHelper with long-press drag enabled. When the adapter reports a move through
 * IItemMoved, Moved saves EditableList as a whole and then loads a fresh copy into the adapter.
 */
using System.Collections.ObjectModel;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Pages.Adapters;

namespace GarnoLio.Pages
{
    [Activity]
    public class ShoppingListReorderPage : BasePage, IItemMoved
    {
        #region Fields & Attributes

        private ObservableCollection<ShoppingList> editableList;
        public ObservableCollection<ShoppingList> EditableList
        {
            get => editableList;
            set => editableList = value;
        }

        private RecyclerView lvwShoppingListCategories;
        private ItemTouchHelper mItemTouchHelper;
        private ShoppingListReorderRecyclerListAdapter shoppingListReorderAdapter;

        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.shopping_list_reorder_page);

            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = Localization.Core.AppResources.ShoppingList_Reorder_shopping_lists;

            // Must run before the adapter is built below; the adapter is given EditableList, which
            // would otherwise still be null.
            CreateShoppingLists();

            lvwShoppingListCategories = FindViewById<RecyclerView>(Resource.Id.recycler_list);
            lvwShoppingListCategories.HasFixedSize = true;

            lvwShoppingListCategories.SetLayoutManager(new LinearLayoutManager(this));
            shoppingListReorderAdapter = new ShoppingListReorderRecyclerListAdapter(this, this, EditableList);

            lvwShoppingListCategories.SetAdapter(shoppingListReorderAdapter);

            ItemTouchHelperCallback callback = new ItemTouchHelperCallback(shoppingListReorderAdapter);
            // Reordering starts when the user long-presses a row.
            callback.SetLongPressDragEnabled(true);

            mItemTouchHelper = new ItemTouchHelper(callback);
            mItemTouchHelper.AttachToRecyclerView(lvwShoppingListCategories);
        }

        private void CreateShoppingLists()
        {
            // The ObservableCollection constructor copies the items into a new collection, so
            // reordering EditableList leaves ShoppingListCollection.Instance.List unchanged until
            // ReorderShoppingLists saves it.
            EditableList = new ObservableCollection<ShoppingList>(ShoppingListCollection.Instance.List);
        }

        private void UpdateShoppingLists()
        {
            CreateShoppingLists();
            shoppingListReorderAdapter.UpdateDataSet(EditableList);
        }

        /// <summary>
        /// from and to are not used: the whole EditableList is saved in its current order, so it
        /// must already reflect the move when this is called. The reload waits for the save, so the
        /// adapter then shows the stored order. Because the method is async void, the caller does
        /// not wait for either step.
        /// </summary>
        public async void Moved(int from, int to)
        {
            await ShoppingListCollection.Instance.ReorderShoppingLists(EditableList, true);
            UpdateShoppingLists();
        }
    }
}
