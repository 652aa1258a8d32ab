/*
 * Keeps the undeleted shopping lists in memory in one lazily created instance, loading them once
 * in position order and then patching them from the static save events of lists and items instead
 * of reloading. A list event replaces the stored copy at its position, carrying over the items
 * already loaded, and raises CollectionUpdatedEvent. An item event goes to the owning list and
 * then raises ShoppingListItemUpdatedEvent. The static display settings write through to
 * AppSettings and rebuild every list's display items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The shopping lists not deleted, each with its items, loaded once and kept current from the
    /// data-updated events of lists and items. The display settings are shared by every list.
    /// </summary>
    public class ShoppingListCollection
    {
        private static ShoppingListCollection instance;
        /// <summary>
        /// Created on first use; the constructor subscribes to the static events, so updates are
        /// tracked only after something has read Instance.
        /// </summary>
        public static ShoppingListCollection Instance => instance ?? (instance = new ShoppingListCollection());

        /// <summary>
        /// In position order.
        /// </summary>
        public ObservableCollection<ShoppingList> List { get; }

        /// <summary>
        /// Raised when a list is added, renamed, reordered or deleted.
        /// </summary>
        public event Action CollectionUpdatedEvent;

        /// <summary>
        /// Raised when an item of any list changes.
        /// </summary>
        public event Action ShoppingListItemUpdatedEvent;

        private ShoppingListCollection()
        {
            List = new ObservableCollection<ShoppingList>(new ShoppingListRepository().GetAll(sl => sl.IsDeleted == false).OrderBy(sl => sl.Position));
            ShoppingList.OnShoppingListDataUpdatedEvent += OnShoppingListDataUpdated;
            ShoppingListItem.OnDataUpdatedEvent += OnShoppingListItemDataUpdated;
        }

        public static ShoppingListItemGroupType ShoppingListItemGroupType
        {
            get => AppSettings.ShoppingListItemGroupType;
            set
            {
                AppSettings.ShoppingListItemGroupType = value;
                // Each of these five setters stores the value and at once rebuilds the display
                // items of every loaded list, creating the instance if needed.
                Instance.CreateShoppingListDisplayItemsForAllLists();
            }
        }

        public static ShoppingListItemSortOrder ShoppingListItemSortOrder
        {
            get => AppSettings.ShoppingListItemSortOrder;
            set
            {
                AppSettings.ShoppingListItemSortOrder = value;
                Instance.CreateShoppingListDisplayItemsForAllLists();
            }
        }

        public static bool ShoppingListShowCheckedItemsAtBottom
        {
            get => AppSettings.ShoppingListShowCheckedItemsAtBottom;
            set
            {
                AppSettings.ShoppingListShowCheckedItemsAtBottom = value;
                Instance.CreateShoppingListDisplayItemsForAllLists();
            }
        }

        public static bool ShoppingListShowRecipeTitles
        {
            get => AppSettings.ShoppingListShowRecipeTitles;
            set
            {
                AppSettings.ShoppingListShowRecipeTitles = value;
                Instance.CreateShoppingListDisplayItemsForAllLists();
            }
        }

        public static bool ShoppingListCombineSimilarItems
        {
            get => AppSettings.ShoppingListCombineSimilarItems;
            set
            {
                AppSettings.ShoppingListCombineSimilarItems = value;
                Instance.CreateShoppingListDisplayItemsForAllLists();
            }
        }

        /// <summary>
        /// Unchecked items over all lists.
        /// </summary>
        public int UncheckedShoppingListItemsCount => List.Sum(sl => sl.UncheckedShoppingListItemsCount);

        public bool HasExternalLists => List.Any(sl => sl.ExternalListType != null);

        public List<ShoppingList> GetAllExternalLists()
        {
            return List.Where(sl => sl.ExternalListType != null).ToList();
        }

        public void CreateShoppingListDisplayItemsForAllLists()
        {
            foreach (var shoppingList in List)
            {
                shoppingList.CreateShoppingListDisplayItems();
            }
        }

        /// <summary>
        /// Gives the lists positions in the order given and saves them.
        /// </summary>
        public async Task ReorderShoppingLists(IList<ShoppingList> shoppingLists, bool raiseDataUpdatedEvent)
        {
            // Positions become the indexes of the passed order, 0 upward: lists passed as [B, A,
            // C] get B=0, A=1, C=2.
            for (var i = 0; i < shoppingLists.Count; i++)
            {
                shoppingLists[i].Position = i;
            }

            await ShoppingList.SaveAllChanges(shoppingLists, raiseDataUpdatedEvent);
        }

        private void OnShoppingListDataUpdated(ShoppingList shoppingList, ShoppingList previousShoppingList)
        {
            var existing = List.FirstOrDefault(sl => sl.Id == shoppingList.Id);
            if (existing != null)
            {
                // The old entry is removed even when the list is kept, so a changed position moves
                // it instead of leaving a second copy.
                List.Remove(existing);
            }

            if (!shoppingList.IsDeleted)
            {
                if (existing != null)
                {
                    // The incoming object replaces the stored one, so the items already loaded are
                    // carried over to it.
                    shoppingList.ShoppingListItems = existing.ShoppingListItems;
                }

                var index = 0;
                // Stops at the first list with a larger position, keeping List ascending; a tie
                // goes after existing lists. Positions [0, 1, 3] and an incoming 1 give index 2.
                while (index < List.Count && List[index].Position <= shoppingList.Position)
                {
                    index++;
                }

                List.Insert(index, shoppingList);
            }

            // Raised on every list event, even a delete of a list that was not held.
            CollectionUpdatedEvent?.Invoke();
        }

        private void OnShoppingListItemDataUpdated(ShoppingListItem shoppingListItem, ShoppingListItem previousShoppingListItem)
        {
            // Only a list with the item's ShoppingListId is updated; an item of an unloaded list
            // is ignored here, yet the event below still fires.
            foreach (var shoppingList in List.Where(sl => sl.Id == shoppingListItem.ShoppingListId))
            {
                shoppingList.OnShoppingListItemDataUpdated(shoppingListItem, previousShoppingListItem);
            }

            ShoppingListItemUpdatedEvent?.Invoke();
        }
    }
}
