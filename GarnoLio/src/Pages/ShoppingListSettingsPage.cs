/*
 * Shows the shopping list settings and manages shopping list categories. Three switches write
 * their values to ShoppingListCollection as soon as they are clicked. Categories can be added from
 * a text box, edited in a dialog, or reordered by long-press drag. Each of these ends by calling
 * UpdateShoppingListCategoryData, which re-reads the collection's EditableList and passes it to
 * the adapter. The page gives the adapter EditShoppingListItem as its edit callback and implements
 * both the edit dialog's dismiss listener and IItemMoved.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views.InputMethods;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;

namespace GarnoLio.Pages
{
    [Activity]
    public class ShoppingListSettingsPage : BasePage, IShoppingListCategoryEditDialogListener, IItemMoved
    {
        #region Fields & Attributes

        private ObservableCollection<ShoppingListCategory> editableList;
        public ObservableCollection<ShoppingListCategory> EditableList
        {
            get => editableList;
            set => editableList = value;
        }

        private Switch swtShowCheckedItemsAtBottom;
        private Switch swtShowRecipeTitles;
        private Switch swtCombineSimilarItems;
        private EditText txtNewItem;

        /// <summary>
        /// Reads and writes the text box directly, so it works only after OnCreate has assigned
        /// txtNewItem.
        /// </summary>
        public string NewItem
        {
            get => txtNewItem.Text;
            set => txtNewItem.Text = value;
        }

        private RecyclerView lvwShoppingListCategories;
        private ItemTouchHelper mItemTouchHelper;
        private ShoppingListCategoriesRecyclerListAdapter shoppingListCategoriesAdapter;

        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.shopping_list_settings_page);

            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = Localization.Core.AppResources.App_Shopping_list;

            // Loaded before the adapter is created further down, because the adapter is handed
            // EditableList.
            CreateShoppingListCategoryData();

            // UI Text
            var lblShowCheckedItemsAtBottom = FindViewById<TextView>(Resource.Id.lblShowCheckedItemsAtBottom);
            lblShowCheckedItemsAtBottom.Text = Localization.Core.AppResources.Settings_ShoppingList_Show_checked_items_at_bottom_of_list;

            var lblShowRecipeTitles = FindViewById<TextView>(Resource.Id.lblShowRecipeTitles);
            lblShowRecipeTitles.Text = Localization.Core.AppResources.Settings_ShoppingList_Show_recipe_title_in_shopping_list_items;

            var lblCombineSimilarItems = FindViewById<TextView>(Resource.Id.lblCombineSimilarItems);
            lblCombineSimilarItems.Text = Localization.Core.AppResources.Settings_ShoppingList_Combine_similar_items;
            
            var lblEditReorderShoppingListCategories = FindViewById<TextView>(Resource.Id.lblEditReorderShoppingListCategories);
            lblEditReorderShoppingListCategories.Text = Localization.Core.AppResources.Settings_ShoppingList_Edit_reorder_shopping_list_categories;

            // Uses the same view id as txtNewItem; it is fetched here as a TextView only to set
            // the placeholder hint.
            var txtNewItemLabel = FindViewById<TextView>(Resource.Id.txtNewItem);
            txtNewItemLabel.Hint = Localization.Core.AppResources.ShoppingList_Add_new;

            // Show checked items at bottom
            swtShowCheckedItemsAtBottom = FindViewById<Switch>(Resource.Id.swtShowCheckedItemsAtBottom);
            swtShowCheckedItemsAtBottom.Checked = ShoppingListCollection.ShoppingListShowCheckedItemsAtBottom;
            swtShowCheckedItemsAtBottom.Click += SwtShowCheckedItemsAtBottom_Click;

            // Show recipe titles
            swtShowRecipeTitles = FindViewById<Switch>(Resource.Id.swtShowRecipeTitles);
            swtShowRecipeTitles.Checked = ShoppingListCollection.ShoppingListShowRecipeTitles;
            swtShowRecipeTitles.Click += SwtShowRecipeTitles_Click;

            // Combine similar items
            swtCombineSimilarItems = FindViewById<Switch>(Resource.Id.swtCombineSimilarItems);
            swtCombineSimilarItems.Checked = ShoppingListCollection.ShoppingListCombineSimilarItems;
            swtCombineSimilarItems.Click += SwtCombineSimilarItems_Click;

            // Edit lists
            txtNewItem = FindViewById<EditText>(Resource.Id.txtNewItem);
            txtNewItem.EditorAction += txtNewItem_EditorAction;
            txtNewItem.SetOnKeyListener(new IgnoreEnterKeyListener());
            // The keyboard's Done key shows the localized Add text as its label.
            txtNewItem.SetImeActionLabel(Localization.Core.AppResources.App_Add, ImeAction.Done);

            var btnAdd = FindViewById<ImageButton>(Resource.Id.imgAdd);
            btnAdd.Click += Add_Click;
            btnAdd.SetColorFilter(AppTheme.Instance.ImageButtonColour);

            lvwShoppingListCategories = FindViewById<RecyclerView>(Resource.Id.recycler_list);
            lvwShoppingListCategories.HasFixedSize = true;

            lvwShoppingListCategories.SetLayoutManager(new LinearLayoutManager(this));
            // EditShoppingListItem is the adapter's edit callback, and it opens the edit dialog
            // for the chosen category.
            shoppingListCategoriesAdapter = new ShoppingListCategoriesRecyclerListAdapter(this, this, EditableList, EditShoppingListItem);

            lvwShoppingListCategories.SetAdapter(shoppingListCategoriesAdapter);

            ItemTouchHelperCallback callback = new ItemTouchHelperCallback(shoppingListCategoriesAdapter);
            callback.SetLongPressDragEnabled(true);

            mItemTouchHelper = new ItemTouchHelper(callback);
            mItemTouchHelper.AttachToRecyclerView(lvwShoppingListCategories);

            KeyboardHelper.HideKeyboardOnStart(this);
        }
        
        #region Shopping list category data

        private void CreateShoppingListCategoryData()
        {
            // The collection's EditableList is a copy: the adapter reorders it and the reorder
            // hands it back to be saved.
            EditableList = ShoppingListCategoryCollection.Instance.EditableList;
        }

        #region Event handlers

        private void SwtShowCheckedItemsAtBottom_Click(object sender, System.EventArgs e)
        {
            // Reads the switch field rather than sender; both refer to the switch set up in
            // OnCreate.
            ShoppingListCollection.ShoppingListShowCheckedItemsAtBottom = swtShowCheckedItemsAtBottom.Checked;
        }
        private void SwtShowRecipeTitles_Click(object sender, System.EventArgs e)
        {
            ShoppingListCollection.ShoppingListShowRecipeTitles = swtShowRecipeTitles.Checked;
        }

        private void SwtCombineSimilarItems_Click(object sender, System.EventArgs e)
        {
            ShoppingListCollection.ShoppingListCombineSimilarItems = swtCombineSimilarItems.Checked;
        }

        private async void Add_Click(object sender, System.EventArgs e)
        {
            await AddNewItem(NewItem);
        }

        private async void txtNewItem_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Starts as unhandled so any other editor action keeps its default behaviour.
            e.Handled = false;

            // Accepts the keyboard's Done action, or an unspecified action that arrives with a
            // key-down event. Acting only on key-down means the key-up from the same press does
            // not add the item a second time.
            if (e.ActionId == ImeAction.Done || (e.ActionId == ImeAction.Unspecified && e.Event.Action == Android.Views.KeyEventActions.Down))
            {
                await AddNewItem(NewItem);
                e.Handled = true;
            }
        }

        #endregion

        private async Task AddNewItem(string item)
        {
            // Input that is blank after cleaning is ignored: nothing is saved and the text stays
            // in the box.
            var cleanedItem = StringUtils.CleanString(item);

            if (!string.IsNullOrWhiteSpace(cleanedItem))
            {
                await ShoppingListCategory.AddNew(cleanedItem);
                // The box is cleared only after the save completes, and focus returns to it so the
                // user can type several categories in a row.
                NewItem = string.Empty;

                txtNewItem.RequestFocus();
                // After the reload, the list scrolls to position 0 with offset 0; the cast below
                // succeeds because OnCreate set a LinearLayoutManager.
                UpdateShoppingListCategoryData();

                (lvwShoppingListCategories.GetLayoutManager() as LinearLayoutManager).ScrollToPositionWithOffset(0, 0);
            }
        }

        /// <summary>
        /// Re-reads ShoppingListCategoryCollection.Instance.EditableList and hands it to the
        /// adapter. It runs after an add, after the edit dialog closes, and after a reorder.
        /// </summary>
        private void UpdateShoppingListCategoryData()
        {
            CreateShoppingListCategoryData();
            shoppingListCategoriesAdapter.UpdateDataSet(EditableList);
        }

        private void EditShoppingListItem(ShoppingListCategory shoppingListCategory)
        {
            // This page implements IShoppingListCategoryEditDialogListener, and its dismiss method
            // below reloads the categories.
            ShoppingListCategoryEditDialog.Show(this, shoppingListCategory);
        }

        /// <summary>
        /// Explicit implementation, so this method can be called only through the listener
        /// interface, not as a public member of the page.
        /// </summary>
        void IShoppingListCategoryEditDialogListener.ShoppingListCategoryEditDialogDismissed()
        {
            UpdateShoppingListCategoryData();
        }

        /// <summary>
        /// from and to are ignored: the whole EditableList is passed in its current order, and the
        /// data is reloaded only after the save finishes.
        /// </summary>
        public async void Moved(int from, int to)
        {
            await ShoppingListCategoryCollection.Instance.ReorderShoppingListCategories(EditableList);
            UpdateShoppingListCategoryData();
        }

        #endregion
    }
}
