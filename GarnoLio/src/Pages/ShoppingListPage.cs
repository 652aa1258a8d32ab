/*
 * Drives the shopping list screen: a spinner picks one list from the shared
 * ShoppingListCollection, and a RecyclerView shows that list's display items, with an entry box,
 * toolbar buttons and popup menus acting on the chosen list. Nearly every path goes through the
 * SelectedShoppingList setter, which moves the spinner and pushes the list's items into the item
 * adapter, so selection, spinner and item view change together. The item adapter and drag helper
 * are built on the first OnResume, after OnCreate has set up the views and an initial selection;
 * item refreshes requested before that are skipped by a null check. Singleton events are hooked in
 * OnStart and unhooked in OnStop. Dialog results come back through listener callbacks that switch
 * on the tag constants.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Print;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views.InputMethods;
using GarnoLio.Core.DataModel;
using GarnoLio.Common;
using GarnoLio.Core.Sync;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;

namespace GarnoLio.Pages
{
	/// <summary>
	/// Activity that is also the listener for its own dialogs (message box, text input, item edit,
	/// item edit select), the print target and the drag-reorder sink via IItemMoved, so those
	/// dialogs and the adapter call back into this same instance.
	/// </summary>
	[Activity]
	public class ShoppingListPage : BasePage, IPrintingPage, IMessageBoxDialogListener, ITextInputMessageBoxDialogListener, IShoppingListItemEditDialogListener, IShoppingListItemEditSelectListener, IItemMoved
	{
        #region Variables
        /// <summary>
        /// Dialog tags: each confirmation or text input dialog is shown with one of these, and the
        /// Dismissed callbacks switch on the tag to decide what a result applies to, so a new
        /// dialog needs its own distinct tag and its own case.
        /// </summary>
        private const string dialogDeleteAllShoppingListItems = "DeleteAllShoppingListItems";
        private const string dialogNewShoppingList = "NewShoppingList";
        private const string dialogRenameShoppingList = "RenameShoppingList";
        private const string dialogDeleteShoppingList = "DeleteShoppingList";
        /// <summary>
        /// Id read back from the saved instance state in OnCreate; it stays null on a fresh start,
        /// in which case the first list is chosen.
        /// </summary>
        private string defaultShoppingListId = null;
        /// <summary>
        /// Backing field for SelectedShoppingList; write through the property so the spinner and
        /// item adapter are updated too.
        /// </summary>
        private ShoppingList selectedShoppingList = null;
        private Spinner cboShoppingLists = null;
        private AutoCompleteTextView txtNewItem = null;
        private ImageButton btnAddFavourites = null;
        private RecyclerView lvwShoppingListItems = null;
        /// <summary>
        /// Created together with the item adapter on the first OnResume and attached to the
        /// RecyclerView for long-press drag reordering.
        /// </summary>
        private ItemTouchHelper mItemTouchHelper = null;
        private ShoppingListAdapter shoppingListsAdapter = null;
        private ShoppingListItemsRecyclerListAdapter shoppingListItemsAdapter = null;
        private ProgressBar progressBar;
        private ImageButton btnDelete = null;
        private ImageButton btnOverflow = null;
        /// <summary>
        /// Holds the WebView created by Print_Click while it loads the printable HTML; it is
        /// public, so code outside this class can reach it.
        /// </summary>
        public WebView printingWebView { get; set; }
        #endregion
        #region Properties
        /// <summary>
        /// The spinner adapter is bound to this same shared collection, so a spinner position and
        /// an index in this collection refer to the same list.
        /// </summary>
        public ObservableCollection<ShoppingList> ShoppingLists
        {
            get { return ShoppingListCollection.Instance.List; }
        }

        public ShoppingList SelectedShoppingList
        {
            get { return selectedShoppingList; }
            // Stores the value via SetProperty, moves the spinner to the matching index and
            // rebinds the item adapter. The spinner's ItemSelected handler writes back through
            // this setter, so choosing in the spinner and setting in code take the same path.
            // Setting null leaves the spinner where it is but shows an empty item list.
            set
            {
                SetProperty(ref selectedShoppingList, value);

                if (SelectedShoppingList != null)
                {
                    cboShoppingLists.SetSelection(ShoppingLists.IndexOf(SelectedShoppingList));
                }

                UpdateShoppingListItemsAdapterDataSet();
            }
        }

        public ObservableCollection<IShoppingListDisplayItem> SelectedShoppingListShoppingListDisplayItems
        {
            // Returns a new empty collection when no list is selected, so the item adapter always
            // receives a non-null data set.
            get { return SelectedShoppingList?.ShoppingListDisplayItems ?? new ObservableCollection<IShoppingListDisplayItem>(); }
        }

        /// <summary>
        /// Maps straight to the entry box text, so it can only be used after OnCreate has assigned
        /// txtNewItem.
        /// </summary>
        public string NewShoppingListItem
        {
            get { return txtNewItem.Text; }
            set { txtNewItem.Text = value; }
        }
        #endregion
        #region Lifecycle
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.ShoppingListPage);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = Localization.Core.AppResources.App_Shopping_list;

            if (AppSettings.KeepScreenOn)
            {
                Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
            }

            // Restores the id written by OnSaveInstanceState when the activity is recreated; it is
            // applied through TrySetSelectedShoppingList further down.
            if (bundle != null)
            {
                defaultShoppingListId = bundle.GetString("SelectedShoppingListId", null);
            }

            #region Elements
            FindViewById<TextView>(Resource.Id.txtNewItem).Hint = Localization.Core.AppResources.ShoppingList_Add_new;
            progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);

            // Buttons Colour
            FindViewById<ImageButton>(Resource.Id.btnDelete).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.btnFilter).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.btnSync).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.btnShare).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.btnPrint).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.btnOverflow).SetColorFilter(AppTheme.Instance.PrimaryColour);

            // Buttons Actions
            FindViewById<ImageButton>(Resource.Id.btnDelete).Click += Delete_Click;
            FindViewById<ImageButton>(Resource.Id.btnFilter).Click += CopyToAnotherList_Click;
            FindViewById<ImageButton>(Resource.Id.btnSync).Click += Sync_Click;
            FindViewById<ImageButton>(Resource.Id.btnShare).Click += Share_Click;
            FindViewById<ImageButton>(Resource.Id.btnPrint).Click += Print_Click;
            FindViewById<ImageButton>(Resource.Id.btnOverflow).Click += Overflow_Click;
            btnDelete = FindViewById<ImageButton>(Resource.Id.btnDelete);
            btnOverflow = FindViewById<ImageButton>(Resource.Id.btnOverflow);

            // Shopping List dropdown
            cboShoppingLists = FindViewById<Spinner>(Resource.Id.cboShoppingLists);
            cboShoppingLists.ItemSelected += cboShoppingLists_ItemSelected;
            shoppingListsAdapter = new ShoppingListAdapter(this, ShoppingLists);
            cboShoppingLists.Adapter = shoppingListsAdapter;

            // Must run after cboShoppingLists and its adapter are assigned, since the
            // SelectedShoppingList setter calls SetSelection on the spinner. The item adapter does
            // not exist yet, so the setter's rebind is skipped until OnResume builds it.
            TrySetSelectedShoppingList(defaultShoppingListId);

            // New Shopping List Item
            txtNewItem = FindViewById<AutoCompleteTextView>(Resource.Id.txtNewItem);
            // The suggestion adapter gets two callbacks: choosing a suggestion adds it to the list
            // at once, and deleting one removes it from the stored suggestions.
            txtNewItem.Adapter = new ShoppingListItemAutoCompleteArrayAdapter(this, Resource.Layout.ShoppingListItemAutoCompleteItem, ShoppingListItemAutoCompleteItemSelected, ShoppingListItemAutoCompleteItemDeleted);
            txtNewItem.EditorAction += txtNewItem_EditorAction;
            txtNewItem.SetOnKeyListener(new IgnoreEnterKeyListener()); // So entering a new line via an external keyboard's enter key - will not trigger a keypress
            // Labels the keyboard action key with the localized "Add" text and maps it to
            // ImeAction.Done, which txtNewItem_EditorAction treats as an add.
            txtNewItem.SetImeActionLabel(Localization.Core.AppResources.App_Add, ImeAction.Done);

            // Add Button
            FindViewById<ImageButton>(Resource.Id.btnAdd).Click += Add_Click;
            FindViewById<ImageButton>(Resource.Id.btnAdd).SetColorFilter(AppTheme.Instance.ImageButtonColour);

            // Add Favourites Button
            btnAddFavourites = FindViewById<ImageButton>(Resource.Id.btnAddFavourites);
            btnAddFavourites.SetColorFilter(AppTheme.Instance.ImageButtonColour);
            btnAddFavourites.Click += AddFavourites_Click;
            ExtendFavouriteButtonHitArea();

            // Items List
            lvwShoppingListItems = FindViewById<RecyclerView>(Resource.Id.lvwShoppingListItems);
            // No adapter is set here; OnResume creates it the first time it runs.
            lvwShoppingListItems.HasFixedSize = true; // Improve performance
            lvwShoppingListItems.SetLayoutManager(new LinearLayoutManager(this));
            #endregion
        }

        /// <summary>
        /// Widens the tap target of the favourites button by installing a TouchDelegate on its
        /// parent view.
        /// </summary>
        private void ExtendFavouriteButtonHitArea()
        {
            // Posted to the layout so it runs after the views are measured and laid out, when
            // GetHitRect reports the button's real bounds.
            FindViewById<View>(Resource.Id.linearLayoutItems).Post(() =>
            {
                var delegateArea = new Android.Graphics.Rect();
                btnAddFavourites.GetHitRect(delegateArea);
                // Extend button hit area
                delegateArea.Left -= UI.DPtoPx(10);
                delegateArea.Top -= UI.DPtoPx(10);
                delegateArea.Right += UI.DPtoPx(20);
                delegateArea.Bottom += UI.DPtoPx(10);

                // A view holds a single TouchDelegate, so assigning one to the parent replaces any
                // delegate it already had.
                Android.Views.TouchDelegate touchDelegate = new Android.Views.TouchDelegate(delegateArea, btnAddFavourites);
                if (btnAddFavourites.Parent != null)
                {
                    ((View)btnAddFavourites.Parent).TouchDelegate = touchDelegate;
                }
            });
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Subscribe for updates to the list of shopping lists
            ShoppingListCollection.Instance.CollectionUpdatedEvent += OnShoppingListCollectionUpdated;

            // Update progress bar
            UpdateSyncStatusProgressBarVisibility();
            // Listening starts after the bar has been set from the current message, so a sync
            // already in progress shows at once and later changes arrive through the handler.
            SyncManager.Instance.PropertyChanged += Instance_PropertyChanged;

            // Update shopping lists
            SyncManager.Instance.QueueShoppingListSync(false);

            // Start waiting for sync notification if syncing to external lists like Alexa
            SyncNotificationManager.Instance.StartWaitingForSyncNotificationIfIsSyncingToExternalLists();
        }

        /// <summary>
        /// Removes each subscription made in OnStart, so the singletons stop calling into this page
        /// while it is stopped.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            // Unsubscribe for updates to the list of shopping lists
            ShoppingListCollection.Instance.CollectionUpdatedEvent -= OnShoppingListCollectionUpdated;

            // Unsubscribe sync status listener
            SyncManager.Instance.PropertyChanged -= Instance_PropertyChanged;

            // Stop waiting for sync notifications if not used
            SyncNotificationManager.Instance.StopWaitingForSyncNotificationIfIfIsSyncingToExternalLists();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The spinner adapter exists once OnCreate has run; it is refreshed because lists can
            // be renamed, added or reordered while this page is not in front.
            if (shoppingListsAdapter != null)
            {
                // Update shopping lists
                shoppingListsAdapter.NotifyDataSetChanged();

                // Ensure correct selected index e.g. after list reordering
                if (SelectedShoppingList != null) // Handles null reference if killed and restored or first run
                {
                    // SetSelection is called only when the selected list's index has moved, e.g.
                    // it was at position 2 and the reorder page placed it at 0.
                    if (cboShoppingLists.SelectedItemPosition != ShoppingLists.IndexOf(SelectedShoppingList))
                    {
                        cboShoppingLists.SetSelection(ShoppingLists.IndexOf(SelectedShoppingList));
                    }
                }
            }

            // Update shopping list items
            if (lvwShoppingListItems.GetAdapter() == null)
            {
                // First resume only: the adapter receives the current items plus the checked and
                // edit callbacks, and the drag helper below wraps this same adapter instance.
                shoppingListItemsAdapter = new ShoppingListItemsRecyclerListAdapter(this, this, SelectedShoppingListShoppingListDisplayItems, ShoppingListDisplayItemChecked, EditShoppingListItem);
                lvwShoppingListItems.SetAdapter(shoppingListItemsAdapter);

                // Allow re-ordering via drag and drop
                var callback = new ItemTouchHelperCallback(shoppingListItemsAdapter);
                callback.SetLongPressDragEnabled(true);
                mItemTouchHelper = new ItemTouchHelper(callback);
                mItemTouchHelper.AttachToRecyclerView(lvwShoppingListItems);
            }
            else
            {
                // Later resumes keep the adapter and drag helper and only swap in the selected
                // list's current items.
                UpdateShoppingListItemsAdapterDataSet();
            }
        }

        /// <summary>
        /// Only the id is saved; OnCreate looks the list up again and falls back to the first list
        /// if that id no longer exists.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Save required state
            if (SelectedShoppingList != null)
            {
                outState.PutString("SelectedShoppingListId", SelectedShoppingList.Id);
            }

            base.OnSaveInstanceState(outState);
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }
        #endregion
        #region Helper methods
        /// <summary>
        /// The adapter is null until the first OnResume, so calls made from the setter during
        /// OnCreate do nothing.
        /// </summary>
        private void UpdateShoppingListItemsAdapterDataSet()
        {
            if (shoppingListItemsAdapter != null)
            {
                shoppingListItemsAdapter.UpdateDataSet(SelectedShoppingListShoppingListDisplayItems);
            }
        }
        #endregion
        #region event handlers

        #region Shopping lists
        /// <summary>
        /// The position indexes ShoppingLists directly, because the spinner adapter was built on
        /// that same collection.
        /// </summary>
        private void cboShoppingLists_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Update selected ShoppingList
            SelectedShoppingList = ShoppingLists[e.Position];
        }

        // Select the passed ShoppingList as the SelectedShoppingList if non-null and valid, else select a valid default ShoppingList
        private void TrySetSelectedShoppingList(string shoppingListId)
        {
            // Example: after a sync removes the list with the saved id, FirstOrDefault returns
            // null and the first list is chosen instead; an empty collection sets null and the
            // item view shows nothing.
            if (ShoppingLists.Count > 0)
            {
                // Try select the ShoppingList with the passed id (if non-null and valid), but fall back to just select the first ShoppingList
                ShoppingList shoppingList = null;
                if (!string.IsNullOrEmpty(shoppingListId))
                {
                    shoppingList = ShoppingListCollection.Instance.List.FirstOrDefault(sl => sl.Id == shoppingListId);
                }
                SelectedShoppingList = shoppingList != null ? shoppingList : ShoppingLists[0];
            }
            else
            {
                // No shopping lists are available
                SelectedShoppingList = null;
            }
        }

        // Updates the UI in response to changes to shopping lists e.g. a sync just occurred
        private async void OnShoppingListCollectionUpdated()
        {
            // Runs through the UI dispatcher because it touches the spinner and adapters. The id
            // is read inside, so the same list stays selected when it still exists, otherwise the
            // first one is chosen.
            await Core.ServiceLocator.UIDispatcher.InvokeOnUI(() =>
            {
                // Bind new list of ShoppingLists to the ui
                shoppingListsAdapter.NotifyDataSetChanged();

                // Ensure a valid ShoppingList is selected
                string shoppingListId = SelectedShoppingList != null ? SelectedShoppingList.Id : null;
                TrySetSelectedShoppingList(shoppingListId);
            });
        }
        #endregion

        /// <summary>
        /// Only changes to SyncStatusMessage on SyncManager are acted on; every other property
        /// change is ignored.
        /// </summary>
        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SyncManager.SyncStatusMessage))
            {
                UpdateSyncStatusProgressBarVisibility();
            }
        }

        private void UpdateSyncStatusProgressBarVisibility()
        {
            // The bar shows whenever a status message is set: a non-empty message means visible,
            // while null or an empty string means gone.
            progressBar.Visibility = !string.IsNullOrEmpty(SyncManager.Instance.SyncStatusMessage) ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Group type and sort order are set on the ShoppingListCollection type itself rather than
        /// on the selected list; the rebind then shows the items in the new layout.
        /// </summary>
        private void SetShoppingListItemGroupType(ShoppingListItemGroupType shoppingListItemGroupType)
        {
            ShoppingListCollection.ShoppingListItemGroupType = shoppingListItemGroupType;
            UpdateShoppingListItemsAdapterDataSet();
        }

        private void SetShoppingListItemSortOrder(ShoppingListItemSortOrder shoppingListItemSortOrder)
        {
            ShoppingListCollection.ShoppingListItemSortOrder = shoppingListItemSortOrder;
            UpdateShoppingListItemsAdapterDataSet();
        }

        /// <summary>
        /// Both the Add button and the keyboard action go through AddNewItem with the current box
        /// text.
        /// </summary>
        private async void Add_Click(object sender, EventArgs e)
        {
            // Add the text in the New Item box
            await AddNewItem(NewShoppingListItem);
        }

        private async void txtNewItem_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            // Done comes from the soft keyboard's action key; ImeNull with a key-down event comes
            // from an enter key press, and the key-up is ignored so one press adds one item. Any
            // other action is left unhandled.
            if (e.ActionId == ImeAction.Done ||
                    (e.ActionId == ImeAction.ImeNull && e.Event.Action == Android.Views.KeyEventActions.Down))
            {
                // Add the text in the New Item box
                await AddNewItem(NewShoppingListItem);

                e.Handled = true;
            }
        }

        private async Task AddNewItem(string item)
        {
            // With no list selected nothing is added and the box keeps its text.
            if (SelectedShoppingList != null)
            {
                // The text is cleaned, skipped when blank or whitespace only, and trimmed before
                // it is added.
                var newShoppingListItem = item.CleanString();
                if (!string.IsNullOrWhiteSpace(newShoppingListItem))
                {
                    // Wrapped so the inserts made by AddNewShoppingListItem are animated and
                    // scrolled into view.
                    await UpdateShoppingListDisplayItemsWithAnimation(() =>
                    {
                        return SelectedShoppingList.AddNewShoppingListItem(newShoppingListItem.Trim());
                    });

                    // Clear new item Text Box
                    NewShoppingListItem = string.Empty;
                    // Focus returns to the box so the next item can be typed straight away.
                    txtNewItem.RequestFocus();
                }
            }
        }

        /// <summary>
        /// A chosen suggestion is added directly, exactly as if it had been typed and Add pressed.
        /// </summary>
        private async void ShoppingListItemAutoCompleteItemSelected(string item)
        {
            // Add it
            await AddNewItem(item);
        }

        private async void ShoppingListItemAutoCompleteItemDeleted(string item)
        {
            // Delete from Autocomplete List
            await ShoppingListCategoryItem.DeleteShoppingListCategoryItemFromAutoSuggestBox(item);
        }

        /// <summary>
        /// The favourites page gets the selected list; nothing opens when no list is selected.
        /// </summary>
        private void AddFavourites_Click(object sender, EventArgs e)
        {
            // Display MultiChoose dialog to select items
            if (SelectedShoppingList != null)
            {
                AddToShoppingListPage.ShowFavourites(this, SelectedShoppingList);
            }
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            // Popup anchored to the delete button, offering delete-all and delete-checked.
            var popup = new Android.Support.V7.Widget.PopupMenu(this, btnDelete);
            popup.Inflate(Resource.Menu.overflow_menu_add);

            popup.Menu.FindItem(Resource.Id.menu_item_delete_checked).SetTitle(Localization.Core.AppResources.ShoppingList_Delete_checked_items);
            popup.Menu.FindItem(Resource.Id.menu_item_delete_all).SetTitle(Localization.Core.AppResources.ShoppingList_Delete_all_items);

            popup.MenuItemClick += async (s, args) =>
            {
                switch (args.Item.ItemId)
                {
                    // Delete all asks for confirmation first, while delete checked acts at once.
                    case Resource.Id.menu_item_delete_all:
                        DeleteAllShoppingListItems_Click();
                        break;

                    case Resource.Id.menu_item_delete_checked:
                        DeleteCheckedShoppingListItems_Click();
                        break;
                }
            };
            // The popup is displayed through MenuPopupHelper over the same menu and anchor rather
            // than through the popup's own Show.
            var helper = new Android.Support.V7.View.Menu.MenuPopupHelper(this, (Android.Support.V7.View.Menu.MenuBuilder)popup.Menu, btnDelete);
            helper.Show();
        }

        private void CopyToAnotherList_Click(object sender, EventArgs e)
        {
            if (SelectedShoppingList != null)
            {
                // The copy page gets the selected list as its source; nothing opens when none is
                // selected.
                AddToShoppingListPage.ShowCopyToList(this, SelectedShoppingList);
            }
        }

        private async void Sync_Click(object sender, EventArgs e)
        {
            // The licence check runs first, the sign-in check only runs if it passed, and a sync
            // is queued only when both succeed.
            var canSync = await LicensingCore.CanSync(this);
            if (canSync)
            {
                canSync = await SyncManager.Instance.CheckIsSignedIn(this);
            }

            if (canSync)
            {
                SyncManager.Instance.QueueShoppingListSync(true);
            }
        }

        private void Overflow_Click(object sender, EventArgs e)
        {
            var popup = new Android.Support.V7.Widget.PopupMenu(this, btnOverflow);
            popup.Inflate(Resource.Menu.overflow_menu_shopping_list);

            popup.Menu.FindItem(Resource.Id.menu_item_group_by).SetTitle(Localization.Core.AppResources.ShoppingList_Group_items_by);
            popup.Menu.FindItem(Resource.Id.menu_item_group_category).SetTitle(Localization.Core.AppResources.ShoppingList_Category);
            popup.Menu.FindItem(Resource.Id.menu_item_group_recipe).SetTitle(Localization.Core.AppResources.App_Recipe);
            popup.Menu.FindItem(Resource.Id.menu_item_group_none).SetTitle(Localization.Core.AppResources.ShoppingList_No_grouping);
            popup.Menu.FindItem(Resource.Id.menu_item_sort).SetTitle(Localization.Core.AppResources.ShoppingList_Sort_items);
            popup.Menu.FindItem(Resource.Id.menu_item_sort_manual).SetTitle(Localization.Core.AppResources.ShoppingList_Manually);
            popup.Menu.FindItem(Resource.Id.menu_item_sort_alpha).SetTitle(Localization.Core.AppResources.ShoppingList_Alphabetically);
            popup.Menu.FindItem(Resource.Id.menu_item_copy_clipboard).SetTitle(Localization.Core.AppResources.App_Copy_to_clipboard);
            popup.Menu.FindItem(Resource.Id.menu_item_paste_clipboard).SetTitle(Localization.Core.AppResources.App_Paste_from_clipboard);
            popup.Menu.FindItem(Resource.Id.menu_item_manage_new).SetTitle(Localization.Core.AppResources.ShoppingList_New_list);
            popup.Menu.FindItem(Resource.Id.menu_item_manage_rename).SetTitle(Localization.Core.AppResources.ShoppingList_Rename_list);
            popup.Menu.FindItem(Resource.Id.menu_item_manage_delete).SetTitle(Localization.Core.AppResources.ShoppingList_Delete_list);
            popup.Menu.FindItem(Resource.Id.menu_item_manage_reorder).SetTitle(Localization.Core.AppResources.ShoppingList_Reorder_lists);

            // Set the check items
            int selectedGroupByItemId = ShoppingListCollection.ShoppingListItemGroupType == ShoppingListItemGroupType.Category ? Resource.Id.menu_item_group_category :
                                        ShoppingListCollection.ShoppingListItemGroupType == ShoppingListItemGroupType.Recipe ? Resource.Id.menu_item_group_recipe :
                                        Resource.Id.menu_item_group_none;
            // Any group type other than Category or Recipe checks "No grouping", and any sort
            // order other than Manual checks "Alphabetically", so exactly one item in each group
            // starts checked.
            popup.Menu.FindItem(selectedGroupByItemId).SetChecked(true);
            int selectedSortItemId = ShoppingListCollection.ShoppingListItemSortOrder == ShoppingListItemSortOrder.Manual ? Resource.Id.menu_item_sort_manual : Resource.Id.menu_item_sort_alpha;
            popup.Menu.FindItem(selectedSortItemId).SetChecked(true);

            // Hide delete and reorder if only one list present
            popup.Menu.FindItem(Resource.Id.menu_item_manage_delete).SetVisible(ShoppingLists.Count > 1);
            // With zero lists these are hidden as well, since the count test is the same.
            popup.Menu.FindItem(Resource.Id.menu_item_manage_reorder).SetVisible(ShoppingLists.Count > 1);

            // Group and sort choices check the tapped item and store the new setting, which
            // rebinds the items; the other entries open the matching clipboard action, dialog or
            // page.
            popup.MenuItemClick += async (s, args) =>
            {
                switch (args.Item.ItemId)
                {
                    case Resource.Id.menu_item_group_category:
                        args.Item.SetChecked(true);
                        SetShoppingListItemGroupType(ShoppingListItemGroupType.Category);
                        break;

                    case Resource.Id.menu_item_group_recipe:
                        args.Item.SetChecked(true);
                        SetShoppingListItemGroupType(ShoppingListItemGroupType.Recipe);
                        break;

                    case Resource.Id.menu_item_group_none:
                        args.Item.SetChecked(true);
                        SetShoppingListItemGroupType(ShoppingListItemGroupType.None);
                        break;

                    case Resource.Id.menu_item_sort_manual:
                        args.Item.SetChecked(true);
                        SetShoppingListItemSortOrder(ShoppingListItemSortOrder.Manual);
                        break;

                    case Resource.Id.menu_item_sort_alpha:
                        args.Item.SetChecked(true);
                        SetShoppingListItemSortOrder(ShoppingListItemSortOrder.Alphabetical);
                        break;

                    case Resource.Id.menu_item_copy_clipboard:
                        CopyToClipboard_Click();
                        break;

                    case Resource.Id.menu_item_paste_clipboard:
                        PasteFromClipboard_Click();
                        break;

                    case Resource.Id.menu_item_manage_new:
                        NewShoppingList_Click();
                        break;

                    case Resource.Id.menu_item_manage_rename:
                        RenameShoppingList_Click();
                        break;

                    case Resource.Id.menu_item_manage_delete:
                        DeleteShoppingList_Click();
                        break;

                    case Resource.Id.menu_item_manage_reorder:
                        ReorderShoppingLists_Click();
                        break;
                }
            };
            var helper = new Android.Support.V7.View.Menu.MenuPopupHelper(this, (Android.Support.V7.View.Menu.MenuBuilder)popup.Menu, btnOverflow);
            helper.Show();
        }

        private void CopyToClipboard_Click()
        {
            if (SelectedShoppingList != null)
            {
                // Copies the same text that Share sends, GetTextDescription(true), as a plain text
                // clip labelled "Text".
                ClipboardManager clipboard = (ClipboardManager)Application.Context.GetSystemService(ClipboardService);
                clipboard.PrimaryClip = ClipData.NewPlainText("Text", SelectedShoppingList.GetTextDescription(true));
            }
        }

        private void PasteFromClipboard_Click()
        {
            if (SelectedShoppingList != null)
            {
                ClipboardManager clipboard = (ClipboardManager)Application.Context.GetSystemService(ClipboardService);
                if (clipboard.HasPrimaryClip)
                {
                    // Only the first clip item is read; its text can be null, for example when
                    // that item holds no text, and is passed on to the paste page as it is.
                    var text = clipboard.PrimaryClip?.GetItemAt(0)?.Text;
                    AddToShoppingListPage.ShowPasteFromClipboard(this, text, SelectedShoppingList);
                }
            }
        }

        /// <summary>
        /// Called by the item adapter when a checkbox changes; the model is updated first, then the
        /// view waits before a full refresh so the re-sorted order appears after the check.
        /// </summary>
        private async void ShoppingListDisplayItemChecked(ShoppingListDisplayItem shoppingListDisplayItem, bool isChecked)
        {
            // Update the checked state of the item
            await SelectedShoppingList.UpdateShoppingListDisplayItemIsChecked(shoppingListDisplayItem, isChecked);

            // Re-sort check item changes after a 300ms delay, displaying the new order has value in animating an item being checked and removed from the view
            await Task.Delay(300);
            shoppingListItemsAdapter.NotifyDataSetChanged();
        }

        private void EditShoppingListItem(ShoppingListDisplayItem shoppingListDisplayItem)
        {
            // An item merged from several recipes holds more than one ShoppingListItem, so the
            // user picks one first; ShoppingListItemEditSelectDialogDismissed then opens the edit
            // dialog for that item.
            if (shoppingListDisplayItem.ShoppingListItems.Count > 1)
            {
                // Yield a select dialog when we have a grouped item from different recipes
                ShoppingListItemEditSelectDialog.Show(this, shoppingListDisplayItem);
            }
            else
            {
                // Show edit dialog for single item
                EditShoppingListItem(shoppingListDisplayItem.ShoppingListItems[0]);
            }
        }

        public void ShoppingListItemEditSelectDialogDismissed(string tag, ShoppingListItemEditSelectDialogResult result, ShoppingListItem shoppingListItem)
        {
            // Any result other than ItemSelected closes without opening the edit dialog.
            if (result == ShoppingListItemEditSelectDialogResult.ItemSelected)
            {
                EditShoppingListItem(shoppingListItem);
            }
        }

        private void EditShoppingListItem(ShoppingListItem shoppingListItem)
        {
            // Changes are shown once the dialog closes, through
            // ShoppingListItemEditDialogDismissed.
            ShoppingListItemEditDialog.Show(this, shoppingListItem);
        }

        void IShoppingListItemEditDialogListener.ShoppingListItemEditDialogDismissed()
        {
            // Full refresh after any edit, since the edited item's text, quantity or position in
            // the sorted list can change.
            shoppingListItemsAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Deletes checked items without asking, then refreshes the whole list.
        /// </summary>
        private async void DeleteCheckedShoppingListItems_Click()
        {
            if (SelectedShoppingList != null)
            {
                await SelectedShoppingList.DeleteCheckedShoppingListItems();
                shoppingListItemsAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Only asks here; the delete itself runs in MessageBoxDialogDismissed under
        /// dialogDeleteAllShoppingListItems when the positive button is pressed.
        /// </summary>
        private void DeleteAllShoppingListItems_Click()
        {
            if (SelectedShoppingList != null)
            {
                MessageBoxDialog.Show(this, Localization.Core.AppResources.ShoppingList_Delete_all_items_from_this_list, string.Empty, Localization.Core.AppResources.ShoppingList_Delete_all_items, Localization.Core.AppResources.App_Cancel, notifyDismiss: true, tag: dialogDeleteAllShoppingListItems);
            }
        }

        /// <summary>
        /// Attaches a handler only for the duration of the given update, so only the changes made
        /// by that update get per-row notifications and animations; changes made at other times are
        /// not seen by it.
        /// </summary>
        private async Task UpdateShoppingListDisplayItemsWithAnimation(Func<Task> updateShoppingListDisplayItems)
        {
            NotifyCollectionChangedEventHandler ShoppingListDisplayItems_CollectionChanged = ((object s, NotifyCollectionChangedEventArgs e) =>
            {
                // Only Add, Remove and Replace are forwarded; any other collection action raises
                // no adapter notification here.
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    // Keep a new item in view by scrolling to a position near to where it was inserted
                    if (e.NewItems[0] is ShoppingListDisplayItem)
                    {
                        // Scrolls to one row above the insert, clamped to the list: an insert at
                        // index 5 of 10 items gives min(4, 9) = 4; an insert at index 0 gives -1,
                        // raised to 0. Other display item kinds are inserted without scrolling.
                        int scrollToIndex = Math.Max(Math.Min((e.NewStartingIndex - 1), SelectedShoppingListShoppingListDisplayItems.Count - 1), 0);
                        ((LinearLayoutManager)lvwShoppingListItems.GetLayoutManager()).ScrollToPositionWithOffset(scrollToIndex, 0);
                    }

                    // Required for animation
                    shoppingListItemsAdapter.NotifyItemInserted(e.NewStartingIndex);
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    // Required for animation
                    shoppingListItemsAdapter.NotifyItemRemoved(e.OldStartingIndex);
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    // Change e.g. quantity change
                    shoppingListItemsAdapter.NotifyItemChanged(e.NewStartingIndex);
                }
            });

            // Attached before the update starts and removed as soon as it completes.
            SelectedShoppingList.ShoppingListDisplayItems.CollectionChanged += ShoppingListDisplayItems_CollectionChanged;
            await updateShoppingListDisplayItems();
            SelectedShoppingList.ShoppingListDisplayItems.CollectionChanged -= ShoppingListDisplayItems_CollectionChanged;
        }
        #region Dialogs  
        /// <summary>
        /// Shares the list's description as the subject and its text form as the body through the
        /// system chooser.
        /// </summary>
        private void Share_Click(object sender, EventArgs e)
        {
            if (SelectedShoppingList != null)
            {
                Android.Content.Intent sendIntent = new Android.Content.Intent();

                sendIntent.SetAction(Android.Content.Intent.ActionSend);
                sendIntent.SetType("text/plain");
                sendIntent.PutExtra(Android.Content.Intent.ExtraSubject, SelectedShoppingList.Description);
                sendIntent.PutExtra(Android.Content.Intent.ExtraText, SelectedShoppingList.GetTextDescription(true));

                StartActivity(Android.Content.Intent.CreateChooser(sendIntent, Localization.Core.AppResources.ShoppingList_Share_shopping_list_to));
            }
        }

        private void Print_Click(object sender, EventArgs e)
        {
            if (SelectedShoppingList != null)
            {
                // Nothing is printed when LocalUtils.CanPrint returns false.
                if (LocalUtils.CanPrint(this))
                {
                    // Create Webview to hold our content and send it to the PrintWebViewClient for processing when fully loaded.
                    printingWebView = new WebView(this);
                    printingWebView.SetWebViewClient(new PrintWebViewClient(this));
                    var base64 = Android.Util.Base64.EncodeToString(Encoding.UTF8.GetBytes(SelectedShoppingList.GetHtmlDescriptionForPrinting()), Android.Util.Base64Flags.NoPadding); //ensure special characters persist
                    // The data is passed with the "base64" encoding, matching the encoding step
                    // above.
                    printingWebView.LoadData(base64, "text/html", "base64");
                }
            }
        }

        /// <summary>
        /// Starts a print job named after the selected list's description, using a
        /// GenericPrintDocumentAdapter built on this page; it reads SelectedShoppingList at the
        /// time it is called.
        /// </summary>
        public void PrintDocument()
        {
            PrintManager printManager = (PrintManager)GetSystemService(Android.Content.Context.PrintService);
            printManager.Print(SelectedShoppingList.Description, new GenericPrintDocumentAdapter(this), null);
        }

        private async void NewShoppingList_Click()
        {
            // When external lists exist the warning is awaited first, so the name dialog opens
            // only after the warning is closed.
            if (ShoppingListCollection.Instance.HasExternalLists)
            {
                // Show warning that adding new lists will not yet sync into services such as Alexa
                await MessageBoxUtils.ShowMessageBox(this, Localization.Core.AppResources.ShoppingList_Shopping_lists_added_in_GarnoLio_will_not_be_available_in_Alexa, Localization.Core.AppResources.ShoppingList_New_list);
            }

            // The entered name comes back in TextInputMessageBoxDialogDismissed under
            // dialogNewShoppingList.
            TextInputMessageBoxDialog.Show(this, Localization.Core.AppResources.ShoppingList_New_shopping_list, string.Empty, Localization.Core.AppResources.App_Add, Localization.Core.AppResources.App_Cancel, string.Empty, true, dialogTag: dialogNewShoppingList);
        }

        private async void RenameShoppingList_Click()
        {
            if (SelectedShoppingList != null)
            {
                // A list with any ExternalListType gets an explanatory message instead of the
                // rename dialog.
                if (SelectedShoppingList.ExternalListType != null)
                {
                    await MessageBoxUtils.ShowMessageBox(this, Localization.Core.AppResources.ShoppingList_Alexa_shopping_lists_can_only_be_renamed_from_the_Alexa_app_or_an_Alexa_device, Localization.Core.AppResources.ShoppingList_Rename_list);
                    return;
                }

                // The dialog is prefilled with the current name; the new name arrives under
                // dialogRenameShoppingList.
                TextInputMessageBoxDialog.Show(this, Localization.Core.AppResources.ShoppingList_Rename_shopping_list, string.Empty, Localization.Core.AppResources.App_Rename, Localization.Core.AppResources.App_Cancel, SelectedShoppingList.Name, true, dialogTag: dialogRenameShoppingList);
            }
        }

        private async void DeleteShoppingList_Click()
        {
            if (SelectedShoppingList != null)
            {
                // A list with any ExternalListType gets an explanatory message instead of the
                // delete confirmation.
                if (SelectedShoppingList.ExternalListType != null)
                {
                    await MessageBoxUtils.ShowMessageBox(this, Localization.Core.AppResources.ShoppingList_Alexa_shopping_lists_can_only_be_deleted_from_the_Alexa_app_or_an_Alexa_device, Localization.Core.AppResources.ShoppingList_Delete_list);
                    return;
                }

                // The confirmation text is produced by the list itself; the delete runs under
                // dialogDeleteShoppingList when confirmed.
                string message = SelectedShoppingList.GetDeleteConfirmationMessage();
                MessageBoxDialog.Show(this, Localization.Core.AppResources.ShoppingList_Delete_shopping_list_caption, message, Localization.Core.AppResources.App_Delete, Localization.Core.AppResources.App_Cancel, true, tag: dialogDeleteShoppingList);
            }
        }

        private void ReorderShoppingLists_Click()
        {
            // Changes made on the reorder page are picked up by OnResume, which refreshes the
            // spinner and restores the selected position.
            NavigationHelper.Navigate(this, typeof(ShoppingListReorderPage));
        }

        /// <summary>
        /// Routes confirmation results by tag; any result other than PositiveButton, and any tag
        /// not listed, does nothing.
        /// </summary>
        public async void MessageBoxDialogDismissed(string dialogTag, CustomMessageBoxResult result)
        {
            switch (dialogTag)
            {
                case dialogDeleteAllShoppingListItems:
                    if (result == CustomMessageBoxResult.PositiveButton)
                    {
                        await SelectedShoppingList.DeleteAllShoppingListItems();
                        shoppingListItemsAdapter.NotifyDataSetChanged();
                    }
                    break;

                case dialogDeleteShoppingList:
                    if (result == CustomMessageBoxResult.PositiveButton)
                    {
                        await SelectedShoppingList.DeleteList();
                        shoppingListsAdapter.NotifyDataSetChanged();
                        // Passing null makes TrySetSelectedShoppingList choose the first remaining
                        // list, or null when none are left.
                        TrySetSelectedShoppingList(null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Routes text input results by tag; cancelled dialogs and unlisted tags do nothing.
        /// </summary>
        public async void TextInputMessageBoxDialogDismissed(string dialogTag, CustomMessageBoxResult result, string value)
        {
            switch (dialogTag)
            {
                case dialogNewShoppingList:
                    if (result == CustomMessageBoxResult.PositiveButton)
                    {
                        // Add it to the list
                        var newShoppingList = await ShoppingList.AddNew(value);

                        // Let the activity know and set to it as the selected list
                        shoppingListsAdapter.NotifyDataSetChanged();
                        // The setter moves the spinner to the new list and binds its items to the
                        // view.
                        SelectedShoppingList = newShoppingList;
                    }
                    break;

                case dialogRenameShoppingList:
                    if (result == CustomMessageBoxResult.PositiveButton)
                    {
                        // Update its name 
                        await SelectedShoppingList.RenameList(value);

                        // Let the activity know
                        shoppingListsAdapter.NotifyDataSetChanged();
                    }
                    break;
            }
        }

        /// <summary>
        /// Receives the start and end indexes of a dragged item; the model is reordered first and
        /// the whole item data set is reloaded afterwards.
        /// </summary>
        public async void Moved(int from, int to)
        {
            if (SelectedShoppingList != null)
            {
                await SelectedShoppingList.ReorderShoppingListItems(from, to);
                UpdateShoppingListItemsAdapterDataSet();
            }
        }
        #endregion
        #endregion
    }
}
