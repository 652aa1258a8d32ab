/*
 * Represents a named shopping list that is stored in SQLite and synced through SyncManager, and
 * holds two in-memory views of its items. ShoppingListItems is the flat list.
 * ShoppingListDisplayItems is a grouped list in which each group header is followed by its display
 * items. When OnShoppingListItemDataUpdated is told an item changed, it patches both views in
 * place instead of rebuilding them. A drag in the grouped view arrives as a Remove followed by an
 * Add; the CollectionChanged handler records both indices, and ReorderShoppingListItems later
 * turns them into new item positions or a new category order, or undoes the move. Grouping and
 * ordering follow static settings on ShoppingListCollection, and the text and HTML exports walk
 * the grouped view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Sqlite.Core;
using GarnoLio.Core.Sync;
using Localization.Core;
using System.Net;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Persisted in the ShoppingLists table; members marked Ignore are runtime-only and are not
    /// stored as columns.
    /// </summary>
    [Table("ShoppingLists")]
    public class ShoppingList : EntityBase<ShoppingList, ShoppingListRepository>
    {
        /// <summary>
        /// Receives the new version and the previous version of a list; InsertOrUpdate and Delete
        /// raise it on the UI dispatcher, passing the previous version returned by the base class.
        /// </summary>
        public delegate void ShoppingListDataUpdated(ShoppingList shoppingList, ShoppingList previousshoppingList);
        /// <summary>
        /// Static, so a subscriber receives updates for every shopping list instance, not just one.
        /// </summary>
        public static ShoppingListDataUpdated OnShoppingListDataUpdatedEvent;

        public delegate void ShoppingListItemUpdated();
        /// <summary>
        /// Raised with no arguments after OnShoppingListItemDataUpdated has finished patching both
        /// item views of a list.
        /// </summary>
        public static ShoppingListItemUpdated OnShoppingListItemUpdatedEvent;

        private string name = string.Empty;
        public string Name
        {
            get { return this.name; }
            set { SetProperty(ref this.name, value); }
        }

        /// <summary>
        /// Returns the list name and is not stored; the text and HTML exports use it as their
        /// heading.
        /// </summary>
        [Ignore]
        public string Description { get => name; }

        private int position;
        public int Position
        {
            get
            {
                return this.position;
            }
            set
            {
                SetProperty(ref this.position, value);
            }
        }

        private ExternalListType? externalListType;
        public ExternalListType? ExternalListType
        {
            get
            {
                return externalListType;
            }
            set
            {
                SetProperty(ref this.externalListType, value);
            }
        }

        private bool? isSyncedToExternalList;
        public bool? IsSyncedToExternalList
        {
            get
            {
                return isSyncedToExternalList;
            }
            set
            {
                SetProperty(ref this.isSyncedToExternalList, value);
            }
        }

        /// <summary>
        /// Null means the pin state has not been looked up yet.
        /// </summary>
        private bool? isPinned;
        [Ignore]
        public bool IsPinned
        {
            get
            {
                // The first read asks TileUtils and caches the answer. After the setter has stored
                // a value, reads stop querying TileUtils.
                if (!isPinned.HasValue)
                {
                    isPinned = ServiceLocator.TileUtils.IsShoppingListPinned(this);
                }

                return isPinned.Value;
            }
            set
            {
                SetProperty(ref this.isPinned, value);
            }
        }

        private ObservableCollection<ShoppingListItem> shoppingListItems;
        [Ignore]
        public ObservableCollection<ShoppingListItem> ShoppingListItems
        {
            get
            {
                return shoppingListItems;
            }
            set
            {
                // Replacing the flat list rebuilds the whole grouped view from it, so the two
                // collections never drift apart after an assignment.
                SetProperty(ref shoppingListItems, value);
                CreateShoppingListDisplayItems();
            }
        }

        private ObservableCollection<IShoppingListDisplayItem> shoppingListDisplayItems;
        [Ignore]
        public ObservableCollection<IShoppingListDisplayItem> ShoppingListDisplayItems
        {
            get
            {
                return shoppingListDisplayItems;
            }
            set
            {
                // Unhooks the handler from the outgoing collection so that its later events cannot
                // feed drag tracking.
                if (ShoppingListDisplayItems != null)
                {
                    ShoppingListDisplayItems.CollectionChanged -= shoppingListDisplayItems_CollectionChanged;
                }

                this.SetProperty(ref shoppingListDisplayItems, value);
                // Hooks the new collection. Both CreateShoppingListDisplayItems and UndoReorder
                // replace the view through this setter.
                ShoppingListDisplayItems.CollectionChanged += shoppingListDisplayItems_CollectionChanged;
            }
        }

        [Ignore]
        public IEnumerable<ShoppingListDisplayItem> UncheckedShoppingListDisplayItems
        {
            get
            {
                // OfType drops group headers, leaving only real display items.
                return ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().Where(sli => !sli.IsChecked);
            }
        }

        [Ignore]
        public IEnumerable<ShoppingListItem> UncheckedShoppingListItems
        {
            get
            {
                return ShoppingListItems.Where(sli => !sli.IsChecked);
            }
        }

        [Ignore]
        public IEnumerable<IShoppingListDisplayItem> UncheckedShoppingListDisplayItemsForSharing
        {
            get
            {
                // Because && binds tighter than ||, this keeps two kinds of entry. The first is
                // group headers other than All and Checked that still hold at least one unchecked
                // item. The second is unchecked display items. Both exports use this sequence.
                return ShoppingListDisplayItems.Where(sldi => sldi is ShoppingListDisplayGroup && ((ShoppingListDisplayGroup)sldi).Id != ShoppingListCategoryData.AllCategory.Id && ((ShoppingListDisplayGroup)sldi).Id != ShoppingListCategoryData.CheckedCategory.Id && (UncheckedShoppingListItemsCountForShoppingListDisplayGroup((ShoppingListDisplayGroup)sldi) > 0) || sldi is ShoppingListDisplayItem && !((ShoppingListDisplayItem)sldi).IsChecked);
            }
        }

        [Ignore]
        public int ShoppingListItemsCount
        {
            get
            {
                // Counts display items rather than raw items, so when similar items are combined,
                // several ShoppingListItems count once.
                return ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().Count();
            }
        }

        [Ignore]
        public int CheckedShoppingListItemsCount
        {
            get
            {
                return ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().Where(sli => sli.IsChecked).Count();
            }
        }

        [Ignore]
        public int UncheckedShoppingListItemsCount
        {
            get
            {
                return ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().Where(sli => !sli.IsChecked).Count();
            }
        }

        public int UncheckedShoppingListItemsCountForShoppingListDisplayGroup(ShoppingListDisplayGroup shoppingListDisplayGroup)
        {
            // Matches display items to the header by GroupId;
            // UncheckedShoppingListDisplayItemsForSharing uses this count to drop headers that
            // would otherwise be empty.
            return ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().Where(sldi => sldi.GroupId == shoppingListDisplayGroup.Id).Where(sli => !sli.IsChecked).Count();
        }

        public ShoppingList()
        {
            shoppingListItems = new ObservableCollection<ShoppingListItem>();
            shoppingListDisplayItems = new ObservableCollection<IShoppingListDisplayItem>();
            // The constructor fills the backing field directly, bypassing the setter, so it must
            // hook the handler itself.
            ShoppingListDisplayItems.CollectionChanged += shoppingListDisplayItems_CollectionChanged;
        }

        /// <summary>
        /// Copies only the persisted columns; the item collections and the cached pin state are
        /// left unchanged.
        /// </summary>
        public override void CopyFrom(ShoppingList shoppingList)
        {
            base.CopyFrom(shoppingList);
            this.Name = shoppingList.Name;
            this.Position = shoppingList.Position;
            this.ExternalListType = shoppingList.ExternalListType;
            this.IsSyncedToExternalList = shoppingList.IsSyncedToExternalList;
        }

        /// <summary>
        /// Compares the same persisted fields that CopyFrom copies, after the base comparison.
        /// </summary>
        public override bool ValueEquals(ShoppingList shoppingList)
        {
            return base.ValueEquals(shoppingList)
                && this.Name == shoppingList.Name
                && this.Position == shoppingList.Position
                && this.ExternalListType == shoppingList.ExternalListType
                && this.IsSyncedToExternalList == shoppingList.IsSyncedToExternalList;
        }

        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            // Throws InvalidCastException if given a sync entity of another type.
            SyncShoppingList syncShoppingList = (SyncShoppingList)syncEntity;
            CopyToSyncEntityBase(syncEntity);
            syncShoppingList.Name = this.Name;
            syncShoppingList.Position = this.Position;
            // The enum is stored on the sync entity as a nullable int, so a null value stays null.
            syncShoppingList.ExternalListType = (int?)this.ExternalListType;
            syncShoppingList.IsSyncedToExternalList = this.IsSyncedToExternalList;
        }

        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            SyncShoppingList syncShoppingList = (SyncShoppingList)syncEntity;
            CopyFromSyncEntityBase(syncEntity);
            this.Name = syncShoppingList.Name;
            this.Position = syncShoppingList.Position;
            this.ExternalListType = (ExternalListType?)syncShoppingList.ExternalListType;
            this.IsSyncedToExternalList = syncShoppingList.IsSyncedToExternalList;
        }

        public void CreateShoppingListDisplayItems()
        {
            // Rebuilds the view from scratch and goes through the setter, which rehooks the
            // CollectionChanged handler.
            ShoppingListDisplayItems = GetShoppingListDisplayItems();
        }

        public static async Task<ShoppingList> AddNew(string name)
        {
            ShoppingList shoppingList = new ShoppingList();

            shoppingList.Name = name;
            // Places the new list after every existing one. For example, existing positions 0, 3
            // and 5 give 6, and no lists gives 0.
            shoppingList.Position = ShoppingListCollection.Instance.List.Count > 0 ? ShoppingListCollection.Instance.List.Max(sl => sl.Position) + 1 : 0;
            shoppingList.ShoppingListItems = new ObservableCollection<ShoppingListItem>(); // for Add Recipe to List from Recipe Detail Page

            await shoppingList.SaveChanges();

            return shoppingList;
        }

        public async Task RenameList(string name)
        {
            this.Name = name;
            await this.SaveChanges();
        }

        public string GetDeleteConfirmationMessage()
        {
            return String.Format(AppResources.ShoppingList_Delete_shopping_list_SHOPPINGLISTNAME, this.Name);
        }

        public async Task DeleteList()
        {
            // Deletes the items first from a snapshot, so the sequence being deleted is unaffected
            // by later edits to ShoppingListItems. Then the list itself is flagged deleted and
            // saved.
            await DeleteShoppingListItems(new List<ShoppingListItem>(this.ShoppingListItems));
            this.IsDeleted = true;
            await this.SaveChanges();
        }

        public async Task AddNewShoppingListItem(string name)
        {
            // A single name is wrapped as an Ingredient with no recipe and routed through the
            // batch method, so it also updates the category mapping.
            await AddNewShoppingListItems(new List<AddToShoppingListItem> { new AddToShoppingListItem(AddToShoppingListItemType.Ingredient, name, null, false) });
        }

        public async Task AddNewShoppingListItems(List<string> names)
        {
            List<ShoppingListItem> itemsToUpdate = new List<ShoppingListItem>();

            for (int i = 0; i < names.Count; i++)
            {
                ShoppingListItem shoppingListItem = new ShoppingListItem();
                shoppingListItem.ShoppingListId = this.Id;
                shoppingListItem.Name = names[i];
                // ShoppingListItems does not change inside this loop, so the max stays fixed and
                // the new items get consecutive positions. For example, max 7 and three names give
                // 8, 9 and 10; an empty list gives 0, 1 and 2.
                shoppingListItem.Position = this.ShoppingListItems.Count > 0 ? this.ShoppingListItems.Max(sli => sli.Position) + 1 + i : i;

                itemsToUpdate.Add(shoppingListItem);
            }

            // All the new items are saved in one batch after the loop.
            await ShoppingListItem.SaveAllChanges(itemsToUpdate, true);
        }

        public async Task AddNewShoppingListItems(IEnumerable<AddToShoppingListItem> addToShoppingListItems)
        {
            // Reversed because the grouped view orders positions in descending order. Inputs A, B,
            // C with a current max of 4 become C=5, B=6, A=7, so they display as A, B, C, in input
            // order.
            var addToShoppingListItemsReversed = addToShoppingListItems.Reverse().ToList();

            List<ShoppingListItem> itemsToUpdate = new List<ShoppingListItem>();

            for (int i = 0; i < addToShoppingListItemsReversed.Count(); i++)
            {
                ShoppingListItem shoppingListItem = new ShoppingListItem();
                shoppingListItem.ShoppingListId = this.Id;
                shoppingListItem.Name = addToShoppingListItemsReversed[i].Name;
                shoppingListItem.RecipeId = addToShoppingListItemsReversed[i].RecipeId;
                shoppingListItem.Position = this.ShoppingListItems.Count > 0 ? this.ShoppingListItems.Max(sli => sli.Position) + 1 + i : i;

                itemsToUpdate.Add(shoppingListItem);

                // Only items that do not come from a recipe update the name-to-category mapping,
                // one awaited call per item, before the batch save.
                if (String.IsNullOrEmpty(shoppingListItem.RecipeId))
                {
                    await ShoppingListCategoryItem.AddOrUpdateShoppingListCategoryItemForNewItem(shoppingListItem.Name);
                }
            }

            await ShoppingListItem.SaveAllChanges(itemsToUpdate, true);
        }

        public async Task UpdateShoppingListDisplayItemIsChecked(ShoppingListDisplayItem shoppingListDisplayItem, bool isChecked)
        {
            // Checking stamps the current UTC time and unchecking clears it. One timestamp is
            // shared by all the items combined in the display item.
            DateTime? checkedDate = !isChecked ? null : (DateTime?)DateTime.UtcNow;

            // Loops over a snapshot, because each save can lead
            // OnShoppingListDisplayItemDataUpdated to edit this display item's own item list.
            foreach (var shoppingListItem in shoppingListDisplayItem.ShoppingListItems.ToList())
            {
                await UpdateShoppingListItemIsChecked(shoppingListItem, isChecked, checkedDate);
            }
        }

        public async Task UpdateShoppingListItemIsChecked(ShoppingListItem shoppingListItem, bool isChecked)
        {
            DateTime? checkedDate = !isChecked ? null : (DateTime?)DateTime.UtcNow;
            await UpdateShoppingListItemIsChecked(shoppingListItem, isChecked, checkedDate);
        }

        private async Task UpdateShoppingListItemIsChecked(ShoppingListItem shoppingListItem, bool isChecked, DateTime? checkedDate)
        {
            shoppingListItem.IsChecked = isChecked;
            shoppingListItem.CheckedDate = checkedDate;

            // Each item is saved in its own transaction, so a display item with three combined
            // items makes three saves.
            await shoppingListItem.SaveChanges();
        }

        /// <summary>
        /// Applies no changes here; the caller must already have edited the item.
        /// </summary>
        public async Task UpdateShoppingListItem(ShoppingListItem shoppingListItem)
        {
            await shoppingListItem.SaveChanges();
        }

        public async Task DeleteCheckedShoppingListItems()
        {
            // Items already flagged deleted are skipped, so they are not deleted a second time.
            await DeleteShoppingListItems(this.ShoppingListItems.Where(sli => sli.IsChecked && !sli.IsDeleted).ToList());
        }

        public async Task DeleteAllShoppingListItems()
        {
            await DeleteShoppingListItems(this.ShoppingListItems.Where(sli => !sli.IsDeleted).ToList());
        }

        public async Task DeleteShoppingListItems(IEnumerable<ShoppingListItem> itemsToDelete)
        {
            await ShoppingListItem.DeleteShoppingListItems(itemsToDelete);
        }

        /// <summary>
        /// A drag in a bound view surfaces as a Remove followed by an Add. The Remove records the
        /// source index and arms isReordering. The next Add records the destination and sets
        /// hasBeenReordered for ReorderShoppingListItems. An Add counts only when a Remove came
        /// before it. Other actions are ignored, and so is every event while this class is editing
        /// the collection itself.
        /// </summary>
        private void shoppingListDisplayItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!ignoreShoppingListDisplayItemsCollectionChangedEvent)
            {
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    isReordering = true;
                    reorderedFromIndex = e.OldStartingIndex;
                }
                else if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (isReordering)
                    {
                        reorderedToIndex = e.NewStartingIndex;
                        hasBeenReordered = true;
                        isReordering = false;
                    }
                }
            }
        }

        /// <summary>
        /// Set only for the duration of OnShoppingListDisplayItemDataUpdated, so that edits made by
        /// this class are not taken for user drags.
        /// </summary>
        private bool ignoreShoppingListDisplayItemsCollectionChangedEvent;
        /// <summary>
        /// Set after a completed Remove and Add pair; ReorderShoppingListItems clears it before
        /// acting on it.
        /// </summary>
        private bool hasBeenReordered;
        private bool isReordering;
        /// <summary>
        /// The two indices hold the drag's source and destination in ShoppingListDisplayItems, for
        /// the parameterless ReorderShoppingListItems.
        /// </summary>
        private int reorderedFromIndex;
        private int reorderedToIndex;

        /// <summary>
        /// Builds a fresh collection by placing each item in turn with the same logic used for
        /// incremental updates, so a rebuild and a sequence of patches give the same order. The
        /// result is not hooked until it is assigned through the setter.
        /// </summary>
        public ObservableCollection<IShoppingListDisplayItem> GetShoppingListDisplayItems()
        {
            ObservableCollection<IShoppingListDisplayItem> items = new ObservableCollection<IShoppingListDisplayItem>();

            foreach (var item in ShoppingListItems)
            {
                AddToShoppingDisplayListItems(items, item);
            }

            return items;
        }

        /// <summary>
        /// Applies one saved item change to both views; a null previous version means the item is
        /// new. Items that belong to other lists are ignored.
        /// </summary>
        public void OnShoppingListItemDataUpdated(ShoppingListItem shoppingListItem, ShoppingListItem previousShoppingListItem)
        {
            if (shoppingListItem.ShoppingListId == this.Id)
            {
                // If neither version is deleted and the position is unchanged, the item keeps its
                // slot and is replaced in place. Otherwise it is removed and reinserted by
                // position.
                if (previousShoppingListItem != null && !shoppingListItem.IsDeleted && !previousShoppingListItem.IsDeleted && shoppingListItem.Position == previousShoppingListItem.Position)
                {
                    // IndexOf returns -1 when no item with that Id exists, and the replacement is
                    // then skipped.
                    int i = ShoppingListItems.IndexOf(ShoppingListItems.FirstOrDefault(r => r.Id == previousShoppingListItem.Id));
                    if (i >= 0)
                    {
                        ShoppingListItems[i] = shoppingListItem;
                    }
                }
                else
                {
                    if (previousShoppingListItem != null && !previousShoppingListItem.IsDeleted)
                    {
                        // If no item matches, FirstOrDefault yields null and Remove does nothing.
                        ShoppingListItems.Remove(ShoppingListItems.FirstOrDefault(r => r.Id == previousShoppingListItem.Id));
                    }

                    if (!shoppingListItem.IsDeleted)
                    {
                        var positions = ShoppingListItems.Select(i => i.Position).ToList();
                        // The reversed comparer makes the descending position list look ascending
                        // to BinarySearch. For example, with positions [9, 6, 2] and a new 5, the
                        // search returns ~2, so the item is inserted at index 2, giving [9, 6, 5,
                        // 2].
                        int index = positions.BinarySearch(shoppingListItem.Position, Comparer<int>.Create((i1, i2) => i2.CompareTo(i1)));

                        if (index < 0)
                        {
                            // The complement of a negative result is the insertion point.
                            index = ~index;
                        }

                        ShoppingListItems.Insert(index, shoppingListItem);
                    }
                }

                // The grouped view is patched after the flat list and uses the same pair of
                // versions.
                OnShoppingListDisplayItemDataUpdated(shoppingListItem, previousShoppingListItem);

                // The counts are computed from the grouped view and raise no notifications of
                // their own, so they are signalled here.
                OnPropertyChanged(nameof(ShoppingListItemsCount));
                OnPropertyChanged(nameof(CheckedShoppingListItemsCount));
                OnPropertyChanged(nameof(UncheckedShoppingListItemsCount));

                OnShoppingListItemUpdatedEvent?.Invoke();
                // Refreshes the tile after every item change to this list.
                ServiceLocator.TileUtils.UpdateTile(this);
            }
        }

        /// <summary>
        /// The item is updated in place only if all of these hold. It is not deleted, and its
        /// position and name are unchanged. It sits alone in its display item. Its checked state
        /// cannot move it into or out of the Checked group. Under category grouping, it is checked
        /// or its name still maps to the same group. In every other case it is removed and added
        /// again, which can move it between groups and create or remove headers.
        /// </summary>
        public void OnShoppingListDisplayItemDataUpdated(ShoppingListItem shoppingListItem, ShoppingListItem previousShoppingListItem)
        {
            // Suppresses drag tracking while this method inserts into and removes from the live
            // collection. The flag is cleared again at the end, whichever branch runs.
            ignoreShoppingListDisplayItemsCollectionChangedEvent = true;

            if (shoppingListItem.ShoppingListId == this.Id)
            {
                // Finds the display item that currently holds the previous version, matching by
                // Id, because combined display items hold several ShoppingListItems.
                var previousShoppingListDisplayItem = previousShoppingListItem == null ? null : ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().FirstOrDefault(r => r.ShoppingListItems.Any(sli => sli.Id == previousShoppingListItem.Id));

                if (previousShoppingListItem != null && !shoppingListItem.IsDeleted && !previousShoppingListItem.IsDeleted && shoppingListItem.Position == previousShoppingListItem.Position && (!ShoppingListCollection.ShoppingListShowCheckedItemsAtBottom || shoppingListItem.IsChecked == previousShoppingListItem.IsChecked) && (previousShoppingListDisplayItem != null && previousShoppingListDisplayItem.ShoppingListItems != null && previousShoppingListDisplayItem.ShoppingListItems.Count == 1) && (ShoppingListCollection.ShoppingListItemSortOrder == ShoppingListItemSortOrder.Manual || shoppingListItem.Name == previousShoppingListItem.Name) && (shoppingListItem.Name == previousShoppingListItem.Name) && (ShoppingListCollection.ShoppingListItemGroupType != ShoppingListItemGroupType.Category || shoppingListItem.IsChecked || (previousShoppingListDisplayItem != null && previousShoppingListDisplayItem.GroupId == ShoppingListCategoryItemCollection.Instance.GetNearestShoppingListCategoryByName(shoppingListItem.Name).Id)))
                {
                    UpdateShoppingDisplayListItems(ShoppingListDisplayItems, previousShoppingListItem, shoppingListItem);
                }
                else
                {
                    if (previousShoppingListItem != null && !previousShoppingListItem.IsDeleted)
                    {
                        RemoveFromShoppingDisplayListItems(ShoppingListDisplayItems, previousShoppingListItem);
                    }

                    if (!shoppingListItem.IsDeleted)
                    {
                        AddToShoppingDisplayListItems(ShoppingListDisplayItems, shoppingListItem);
                    }
                }
            }

            ignoreShoppingListDisplayItemsCollectionChangedEvent = false;
        }

        private void UpdateShoppingDisplayListItems(INotifyCollectionChanged collection, ShoppingListItem previousShoppingListItem, ShoppingListItem shoppingListItem)
        {
            // The cast works because callers pass ShoppingListDisplayItems, an
            // ObservableCollection, which implements IList.
            var items = (IList<IShoppingListDisplayItem>)collection;
            var previousShoppingListDisplayItem = items.OfType<ShoppingListDisplayItem>().FirstOrDefault(r => r.ShoppingListItems.Any(sli => sli.Id == previousShoppingListItem.Id));
            // The update runs only when a display item holding the previous version was found;
            // otherwise IndexOf returns -1.
            int i = items.IndexOf(previousShoppingListDisplayItem);
            if (i >= 0)
            {
                previousShoppingListDisplayItem.UpdateShoppingListItem(previousShoppingListItem, shoppingListItem);
            }
        }

        private void RemoveFromShoppingDisplayListItems(INotifyCollectionChanged collection, ShoppingListItem previousShoppingListItem)
        {
            var items = (IList<IShoppingListDisplayItem>)collection;
            var previousShoppingListDisplayItem = items.OfType<ShoppingListDisplayItem>().FirstOrDefault(r => r.ShoppingListItems.Any(sli => sli.Id == previousShoppingListItem.Id));

            if (previousShoppingListDisplayItem != null)
            {
                // Removes the item from its display item. When that leaves the display item empty,
                // the display item is removed, and so is the group header if its group has no
                // display items left.
                previousShoppingListDisplayItem.RemoveShoppingListItem(previousShoppingListItem);

                if (previousShoppingListDisplayItem.ShoppingListItems.Count == 0)
                {
                    items.Remove(previousShoppingListDisplayItem);

                    // If we've just removed the last shopping list item in the group then remove the group item too
                    if (!items.OfType<ShoppingListDisplayItem>().Any(sldi => sldi.GroupId == previousShoppingListDisplayItem.GroupId))
                    {
                        // The header is only looked up after the display item is gone, so the Any
                        // check above sees the group without it.
                        items.Remove(items.OfType<ShoppingListDisplayGroup>().FirstOrDefault(sldi => sldi.Id == previousShoppingListDisplayItem.GroupId));
                    }
                }
            }
        }

        private ShoppingListDisplayGroup GetOrAddCategoryGroup(IList<IShoppingListDisplayItem> items, ShoppingListCategory shoppingListCategory)
        {
            // Category groups take their Id, name and sort position from the category itself.
            return GetOrAddGroup(items, shoppingListCategory.Id, shoppingListCategory.Name, shoppingListCategory.Position);
        }

        private ShoppingListDisplayGroup GetOrAddRecipeGroup(IList<IShoppingListDisplayItem> items, ShoppingListItem shoppingListItem)
        {
            // Recipe groups are placed after the Other category's position, at
            // OtherCategory.Position + 1 + item position. For example, Other at 10 and an item at
            // 4 give 15. Because headers sort by descending position, these groups appear above
            // Other. The position is fixed by whichever item first creates the group.
            return GetOrAddGroup(items, shoppingListItem.RecipeId, RecipeCollection.Instance.GetRecipeTitle(shoppingListItem.RecipeId), ShoppingListCategoryData.OtherCategory.Position + 1 + shoppingListItem.Position);
        }

        private ShoppingListDisplayGroup GetOrAddGroup(IList<IShoppingListDisplayItem> items, string shoppingListDisplayGroupId, string name, int position)
        {
            // Reuses an existing header with the same Id, so each group has at most one header.
            var groupItem = items.OfType<ShoppingListDisplayGroup>().FirstOrDefault(sldi => sldi.Id == shoppingListDisplayGroupId);
            
            if (groupItem == null)
            {
                groupItem = new ShoppingListDisplayGroup()
                {
                    Id = shoppingListDisplayGroupId,
                    Name = name,
                    Position = position
                };

                var categoryItems = items.OfType<ShoppingListDisplayGroup>();
                // Finds where the new header ranks among the existing headers, by Position
                // descending and then Id ascending. For example, header positions [8, 5, 1] and a
                // new 3 give rank 2.
                var positions = categoryItems.ToList().BinarySearch(groupItem, Comparer<ShoppingListDisplayGroup>.Create((i1, i2) => i1.Position != i2.Position ? i2.Position.CompareTo(i1.Position) : i1.Id.CompareTo(i2.Id)));

                if (positions < 0)
                {
                    positions = ~positions;
                }

                // Converts the rank among headers into an index in the mixed list. With no
                // headers, the index is 0. Before an existing header, it is that header's index,
                // which puts the new group after the whole previous group and its items. Past the
                // last header, it is the end of the list.
                int index = (categoryItems.Count() == 0 ? 0 : (positions < categoryItems.Count() ? items.IndexOf(categoryItems.ElementAt(positions)) : items.Count));
                items.Insert(index, groupItem);
            }

            return groupItem;
        }

        private void AddToShoppingDisplayListItems(IList<IShoppingListDisplayItem> items, ShoppingListItem shoppingListItem)
        {
            ShoppingListDisplayGroup groupItem = null;

            // Groups are chosen in this order. A checked item goes to Checked when that setting is
            // on. Otherwise the grouping type decides between category, recipe (or Other for items
            // without a recipe) and All.
            if (ShoppingListCollection.ShoppingListShowCheckedItemsAtBottom && shoppingListItem.IsChecked)
            {
                groupItem = GetOrAddCategoryGroup(items, ShoppingListCategoryData.CheckedCategory);
            }
            else if (ShoppingListCollection.ShoppingListItemGroupType == ShoppingListItemGroupType.Category)
            {
                // The category is chosen by the nearest name match, not by a stored category id.
                ShoppingListCategory shoppingListCategory = ShoppingListCategoryItemCollection.Instance.GetNearestShoppingListCategoryByName(shoppingListItem.Name);
                groupItem = GetOrAddCategoryGroup(items, shoppingListCategory);
            }
            else if (ShoppingListCollection.ShoppingListItemGroupType == ShoppingListItemGroupType.Recipe)
            {
                groupItem = !String.IsNullOrEmpty(shoppingListItem.RecipeId) ? GetOrAddRecipeGroup(items, shoppingListItem) : GetOrAddCategoryGroup(items, ShoppingListCategoryData.OtherCategory);
            }
            else
            {
                groupItem = GetOrAddCategoryGroup(items, ShoppingListCategoryData.AllCategory);
            }

            // A deferred query, so each time it is enumerated it reflects the collection at that
            // moment, including the Remove below.
            var categoryItems = items.OfType<ShoppingListDisplayItem>().Where(sldi => sldi.GroupId == groupItem.Id);

            ShoppingListDisplayItem shoppingListDisplayItem = null;

            // When combining is on and a similar display item exists in the same group, the item
            // is merged into it. The display item is then taken out so that it is reinserted at
            // its recomputed place.
            if (ShoppingListCollection.ShoppingListCombineSimilarItems && ShoppingListDisplayItem.FindSimilarShoppingListItem(shoppingListItem, categoryItems, out shoppingListDisplayItem))
            {
                shoppingListDisplayItem.AddShoppingListItem(shoppingListItem);
                items.Remove(shoppingListDisplayItem);
            }

            if (shoppingListDisplayItem == null)
            {
                shoppingListDisplayItem = new ShoppingListDisplayItem(shoppingListItem, groupItem.Id);
            }

            // The rank is computed among the group's remaining display items.
            int itemIndex = GetItemIndexWithinGroup(shoppingListDisplayItem, groupItem, categoryItems);

            int groupIndex = items.IndexOf(groupItem);
            // The item goes just after its header, offset by its rank. For example, a header at
            // index 4 and rank 2 give index 7.
            int i = groupIndex + 1 + itemIndex;
            items.Insert(i, shoppingListDisplayItem);
        }

        /// <summary>
        /// Computes rank within a group. Checked items are ordered newest checked first. Other
        /// groups use Position descending under manual sort, and otherwise Name ascending under the
        /// default string comparer. The search assumes the group is already in that order.
        /// </summary>
        private static int GetItemIndexWithinGroup(ShoppingListDisplayItem shoppingListDisplayItem, ShoppingListDisplayGroup groupItem, IEnumerable<ShoppingListDisplayItem> categoryItems)
        {
            int itemIndex = 0;

            if (groupItem.Id != ShoppingListCategoryData.CheckedCategory.Id)
            {
                if (ShoppingListCollection.ShoppingListItemSortOrder == ShoppingListItemSortOrder.Manual)
                {
                    var positions = categoryItems.Select(sldi => sldi.Position).ToList();
                    // The same reversed comparer as in OnShoppingListItemDataUpdated, so the
                    // highest position comes first.
                    itemIndex = positions.BinarySearch(shoppingListDisplayItem.Position, Comparer<int>.Create((i1, i2) => i2.CompareTo(i1)));

                    if (itemIndex < 0)
                    {
                        itemIndex = ~itemIndex;
                    }
                }
                else
                {
                    var names = categoryItems.Select(i => i.Name).ToList();
                    itemIndex = names.BinarySearch(shoppingListDisplayItem.Name);

                    if (itemIndex < 0)
                    {
                        itemIndex = ~itemIndex;
                    }
                }
            }
            else
            {
                // The group is held newest first, so it is reversed to ascending dates for
                // BinarySearch and the result is converted back. For example, dates [t3, t2, t1]
                // and a new t4: the reversed search gives 3, and 3 - 3 = 0, the top. An older t0
                // gives 0, and 3 - 0 = 3, the bottom.
                var checkedDates = categoryItems.Reverse().Select(i => i.CheckedDate).ToList();
                itemIndex = checkedDates.BinarySearch(shoppingListDisplayItem.CheckedDate);

                if (itemIndex < 0)
                {
                    itemIndex = ~itemIndex;
                }

                itemIndex = categoryItems.Count() - itemIndex;
            }

            return itemIndex;
        }

        public async Task ReorderShoppingListItems()
        {
            // Uses the indices recorded by the CollectionChanged handler for the last completed
            // drag.
            await ReorderShoppingListItems(reorderedFromIndex, reorderedToIndex);
        }

        public async Task ReorderShoppingListItems(int fromIndex, int toIndex)
        {
            // Acts only once per drag: the flag is cleared first, so a repeated call does nothing
            // except refresh the tile.
            if (hasBeenReordered)
            {
                hasBeenReordered = false;

                // The entry at toIndex is the one that was dropped, because the view has already
                // moved it.
                if (ShoppingListDisplayItems[toIndex] is ShoppingListDisplayItem)
                {
                    ShoppingListDisplayItem movedShoppingListDisplayItem = ShoppingListDisplayItems[toIndex] as ShoppingListDisplayItem;
                    string oldShoppingListDisplayGroupId = movedShoppingListDisplayItem.GroupId;

                    // The destination group is the nearest header above the drop point.
                    ShoppingListDisplayGroup newShoppingListDisplayGroup = ShoppingListDisplayItems.Take(toIndex).Reverse().OfType<ShoppingListDisplayGroup>().FirstOrDefault();

                    // The move is undone when any of these holds. There is no header above the
                    // drop point. The item was dropped into Checked. It is checked and checked
                    // items are kept at the bottom. Under recipe grouping, a recipe item was moved
                    // to another group. The sort is alphabetical and the group is unchanged, so
                    // name order fixes its place.
                    if ((newShoppingListDisplayGroup == null) || (newShoppingListDisplayGroup.Id == ShoppingListCategoryData.CheckedCategory.Id) || (ShoppingListCollection.ShoppingListShowCheckedItemsAtBottom && movedShoppingListDisplayItem.IsChecked) || ((ShoppingListCollection.ShoppingListItemGroupType == ShoppingListItemGroupType.Recipe) && movedShoppingListDisplayItem.ShoppingListItems.Any(sli => !String.IsNullOrEmpty(sli.RecipeId)) && movedShoppingListDisplayItem.GroupId != newShoppingListDisplayGroup.Id) || ((ShoppingListCollection.ShoppingListItemSortOrder == ShoppingListItemSortOrder.Alphabetical) && movedShoppingListDisplayItem.GroupId == newShoppingListDisplayGroup.Id))
                    {
                        UndoReorder(fromIndex, toIndex);
                        return;
                    }

                    if (movedShoppingListDisplayItem.GroupId != newShoppingListDisplayGroup.Id)
                    {
                        movedShoppingListDisplayItem.GroupId = newShoppingListDisplayGroup.Id;
                        // Dropping into another group relabels the display item and records that
                        // category for the name of its first item, so later items with that name
                        // are placed there.
                        await ShoppingListCategoryItem.AddOrUpdateShoppingListCategoryItemForReorder(movedShoppingListDisplayItem.ShoppingListItems[0].Name, newShoppingListDisplayGroup.Id);
                    }

                    List<ShoppingListItem> itemsToUpdate = new List<ShoppingListItem>();

                    if (ShoppingListCollection.ShoppingListItemSortOrder == ShoppingListItemSortOrder.Manual)
                    {
                        // The destination group's items in the new display order, reversed so that
                        // they run from bottom to top, which is the order of ascending positions.
                        var reorderedItems = new List<ShoppingListItem>(ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().Where(sldi => sldi.GroupId == newShoppingListDisplayGroup.Id).SelectMany(sldi => sldi.ShoppingListItems).Reverse());
                        var originalPositions = reorderedItems.OrderBy(sli => sli.Position).Select(sli => sli.Position).ToList();
                        for (int i = 0; i < reorderedItems.Count; i++)
                        {
                            int originalPosition;
                            // The new order reuses the group's existing positions from smallest
                            // up, bumping to previous + 1 when a position is not larger. For
                            // example, the display order A(9), C(3), B(6) gives B=3, C=6, A=9,
                            // which displays as A, C, B.
                            if (i == 0 || originalPositions[i] > reorderedItems[i - 1].Position)
                            {
                                originalPosition = originalPositions[i];
                            }
                            else
                            {
                                originalPosition = reorderedItems[i - 1].Position + 1;
                            }

                            // Saves only items whose position changed, plus the moved items, so
                            // their new group gets persisted.
                            if (reorderedItems[i].Position != originalPosition || movedShoppingListDisplayItem.ShoppingListItems.Contains(reorderedItems[i]))
                            {
                                reorderedItems[i].Position = originalPosition;
                                itemsToUpdate.Add(reorderedItems[i]);
                            }
                        }
                    }

                    await ShoppingListItem.SaveAllChanges(itemsToUpdate, false);

                    // The view is rebuilt when the item left its old group and any of these holds.
                    // The sort is alphabetical. An item remaining in the old group no longer maps
                    // there by name, since the category mapping has just changed. The old group is
                    // now empty and its header would remain.
                    if (oldShoppingListDisplayGroupId != newShoppingListDisplayGroup.Id && (ShoppingListCollection.ShoppingListItemSortOrder == ShoppingListItemSortOrder.Alphabetical || ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().Where(sldi => sldi.GroupId == oldShoppingListDisplayGroupId).Any(sldi => ShoppingListCategoryItemCollection.Instance.GetNearestShoppingListCategoryByName(sldi.ShoppingListItems[0].Name).Id != oldShoppingListDisplayGroupId) || !ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().Any(sldi => sldi.GroupId == oldShoppingListDisplayGroupId)))
                    {
                        CreateShoppingListDisplayItems();
                    }
                }
                else
                {
                    ShoppingListDisplayGroup movedShoppingListDisplayGroup = ShoppingListDisplayItems[toIndex] as ShoppingListDisplayGroup;

                    // The categories in their displayed order, leaving out Checked and Other,
                    // resolved to category objects.
                    var uncheckedOrderedShoppingListCategories = ShoppingListDisplayItems.OfType<ShoppingListDisplayGroup>().Where(sldg => sldg.Id != ShoppingListCategoryData.CheckedCategory.Id && sldg.Id != ShoppingListCategoryData.OtherCategory.Id).Select(sldg => ShoppingListCategoryCollection.Instance.GetShoppingListCategoryByIdOrOther(sldg.Id)).ToList();

                    // Header moves are undone when the grouping is not by category, or when the
                    // moved header is Other, All or Checked. They are also undone when the
                    // displayed order still matches the sorted order (Position descending, then
                    // Id), meaning the drop changed nothing.
                    if ((ShoppingListCollection.ShoppingListItemGroupType == ShoppingListItemGroupType.None) || (ShoppingListCollection.ShoppingListItemGroupType == ShoppingListItemGroupType.Recipe) || (movedShoppingListDisplayGroup.Id == ShoppingListCategoryData.OtherCategory.Id) || (movedShoppingListDisplayGroup.Id == ShoppingListCategoryData.AllCategory.Id) || (movedShoppingListDisplayGroup.Id == ShoppingListCategoryData.CheckedCategory.Id) || uncheckedOrderedShoppingListCategories.SequenceEqual(uncheckedOrderedShoppingListCategories.OrderByDescending(sldg => sldg.Position).ThenBy(sldg => sldg.Id)))
                    {
                        UndoReorder(fromIndex, toIndex);
                        return;
                    }

                    var itemsToReorder = ShoppingListCategoryCollection.Instance.EditableList;
                    var movedGroupItem = itemsToReorder.FirstOrDefault(slc => slc.Id == movedShoppingListDisplayGroup.Id);
                    // The neighbour is the category now below the moved header when it moved up,
                    // or above it when it moved down.
                    var itemAboveBelow = (toIndex < fromIndex) ? uncheckedOrderedShoppingListCategories[uncheckedOrderedShoppingListCategories.IndexOf(movedGroupItem) + 1] : uncheckedOrderedShoppingListCategories[uncheckedOrderedShoppingListCategories.IndexOf(movedGroupItem) - 1];

                    // The neighbour's index is taken before the moved category is removed, and the
                    // moved category is reinserted at that index.
                    int index = itemsToReorder.IndexOf(itemsToReorder.First(slc => slc.Id == itemAboveBelow.Id));
                    var shoppingListCategory = itemsToReorder.First(slc => slc.Id == movedGroupItem.Id);
                    itemsToReorder.Remove(shoppingListCategory);
                    itemsToReorder.Insert(index, shoppingListCategory);

                    // Persists the new category order.
                    await ShoppingListCategoryCollection.Instance.ReorderShoppingListCategories(itemsToReorder);
                }
            }

            ServiceLocator.TileUtils.UpdateTile(this);
        }

        private void UndoReorder(int fromIndex, int toIndex)
        {
            // Moves the item back on a copy and swaps the copy in through the setter. This raises
            // no Remove or Add on the live collection, so the undo is not recorded as another
            // drag.
            var items = new ObservableCollection<IShoppingListDisplayItem>(ShoppingListDisplayItems);
            var toIndexItem = items[toIndex];
            items.RemoveAt(toIndex);
            items.Insert(fromIndex, toIndexItem);
            ShoppingListDisplayItems = items;
        }

        public static async Task CreateNewShoppingList(string id, string name, int position)
        {
            ShoppingList shoppingList = new ShoppingList()
            {
                Id = id,
                Name = name,
                Position = position
            };

            // Takes the sync save path, which leaves LastModified and IsDirty as set and queues no
            // sync.
            await shoppingList.InsertOrUpdateFromSync();
        }

        public async Task SaveChanges()
        {
            ShoppingListRepository repository = new ShoppingListRepository();

            using (ISQLiteConnection db = repository.BeginTransaction())
            {
                // Reads the stored LastModified inside the transaction and marks the row dirty so
                // that the next sync sends it.
                this.LastModified = repository.GetCurrentLastModified(this.Id);
                this.IsDirty = true;

                // A deleted list is still written, flagged IsDeleted, when GetCurrentLastModified
                // returns a value, so the deletion can be synced. Without one, the row is deleted
                // outright.
                if (!this.IsDeleted || (this.IsDeleted && this.LastModified.HasValue))
                {
                    await this.InsertOrUpdate(db, true);
                }
                else
                {
                    await this.Delete(db, true);
                }

                repository.Commit(db);
            }

            // Sync is queued only after the commit.
            SyncManager.Instance.QueueShoppingListSync(false);
        }

        /// <summary>
        /// The batch form of SaveChanges: one transaction for all lists and one sync request. It
        /// also lets the caller suppress the data-updated events.
        /// </summary>
        public static async Task SaveAllChanges(IEnumerable<ShoppingList> shoppingLists, bool raiseDataUpdatedEvent)
        {
            ShoppingListRepository repository = new ShoppingListRepository();

            using (ISQLiteConnection db = repository.BeginTransaction())
            {
                foreach (var shoppingList in shoppingLists)
                {
                    shoppingList.LastModified = repository.GetCurrentLastModified(shoppingList.Id);
                    shoppingList.IsDirty = true;

                    if (!shoppingList.IsDeleted || (shoppingList.IsDeleted && shoppingList.LastModified.HasValue))
                    {
                        await shoppingList.InsertOrUpdate(db, raiseDataUpdatedEvent);
                    }
                    else
                    {
                        await shoppingList.Delete(db, raiseDataUpdatedEvent);
                    }
                }

                repository.Commit(db);
            }

            SyncManager.Instance.QueueShoppingListSync(false);
        }

        public override async Task InsertOrUpdateFromSync()
        {
            ShoppingListRepository repository = new ShoppingListRepository();
            
            using (ISQLiteConnection db = repository.BeginTransaction())
            {
                await this.InsertOrUpdate(db, true);
                repository.Commit(db);
            }
        }

        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            ShoppingList previousVersion = base.InsertOrUpdate(db);

            if (raiseDataUpdatedEvent && OnShoppingListDataUpdatedEvent != null)
            {
                // Calls the static event on the UI thread through the dispatcher and awaits it,
                // passing the version that existed before the write.
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnShoppingListDataUpdatedEvent.Invoke(this, previousVersion));
            }
        }

        public override async Task DeleteFromSync()
        {
            ShoppingListRepository repository = new ShoppingListRepository();

            using (ISQLiteConnection db = repository.BeginTransaction())
            {
                await this.Delete(db, true);
                repository.Commit(db);
            }
        }

        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            // Same pattern as InsertOrUpdate: the base delete returns the previous version, which
            // is handed to subscribers.
            ShoppingList previousVersion = base.Delete(db);

            if (raiseDataUpdatedEvent && OnShoppingListDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnShoppingListDataUpdatedEvent.Invoke(this, previousVersion));
            }
        }

        /// <summary>
        /// Plain-text export: an optional name heading, then each group header in square brackets
        /// with its unchecked items below it.
        /// </summary>
        public string GetTextDescription(bool includeDescription)
        {
            StringBuilder description = new StringBuilder();

            if (includeDescription)
            {
                description.AppendLine(Description);
                description.AppendLine();
            }

            // True until the first header is written, so a blank line separates every later group
            // from the one before it.
            bool isGroupItem = true;

            foreach (var shoppingListDisplayItem in UncheckedShoppingListDisplayItemsForSharing)
            {
                if (shoppingListDisplayItem is ShoppingListDisplayGroup)
                {
                    if (!isGroupItem)
                    {
                        description.AppendLine();
                    }

                    description.AppendLine("[" + shoppingListDisplayItem.Name + "]");
                    isGroupItem = false;
                }
                else if (shoppingListDisplayItem is ShoppingListDisplayItem)
                {
                    description.AppendLine(shoppingListDisplayItem.Name);
                }
            }

            return description.ToString();
        }

        /// <summary>
        /// Wraps the HTML body in a complete document and always includes the list name heading.
        /// </summary>
        public string GetHtmlDescriptionForPrinting()
        {
            StringBuilder description = new StringBuilder();
            description.AppendLine("<!DOCTYPE html>");
            description.AppendLine("<html>");
            description.AppendLine("<body style='font-family:sans-serif;'>");
            description.Append(GetHtmlDescription(true));
            description.AppendLine("</body>");
            description.AppendLine("</html>");

            return description.ToString();
        }

        /// <summary>
        /// Wraps the HTML body in a single div for embedding in shared content.
        /// </summary>
        public string GetHtmlDescriptionForSharing(bool includeDescription)
        {
            StringBuilder description = new StringBuilder();
            description.AppendLine("<div>");
            description.Append(GetHtmlDescription(includeDescription));
            description.AppendLine("</div>");

            return description.ToString();
        }

        private string GetHtmlDescription(bool includeDescription)
        {
            StringBuilder description = new StringBuilder();

            if (includeDescription)
            {
                // The name is HTML-encoded, as are the group and item names below, so markup
                // characters in user text appear literally.
                description.AppendLine(String.Format("<h2>{0}</h2>", WebUtility.HtmlEncode(Description)));
                description.AppendLine("<div>");
            }

            // As in GetTextDescription, a line break separates each group after the first.
            bool isGroupItem = true;

            foreach (var shoppingListDisplayItem in UncheckedShoppingListDisplayItemsForSharing)
            {
                if (shoppingListDisplayItem is ShoppingListDisplayGroup)
                {
                    if (!isGroupItem)
                    {
                        description.AppendLine("<br />");
                    }

                    description.AppendLine(String.Format("<b>{0}</b><br />", WebUtility.HtmlEncode(shoppingListDisplayItem.Name)));
                    isGroupItem = false;
                }
                else if (shoppingListDisplayItem is ShoppingListDisplayItem)
                {
                    description.AppendLine(String.Format("{0}<br />", WebUtility.HtmlEncode(shoppingListDisplayItem.Name)));
                }
            }

            if (includeDescription)
            {
                description.AppendLine("</div>");
            }

            return description.ToString();
        }
    }
}
