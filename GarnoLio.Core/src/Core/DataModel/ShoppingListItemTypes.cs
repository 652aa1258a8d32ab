/*
 * Provides the display-side models for a shopping list: group header rows, display rows that merge
 * several shopping list items into one line, and picker option lists for grouping and sort order.
 * FindSimilarShoppingListItem picks the existing row in a category that a new item can join.
 * AddShoppingListItem, RemoveShoppingListItem and UpdateShoppingListItem then change that row's
 * item list. Each of these changes rebuilds the row's name and clears its cached recipe title. The
 * option classes read the current choice from AppSettings and write new choices through
 * ShoppingListCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using GarnoLio.Core.Common;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Header row of a group; ShoppingListDisplayType always returns Group, which tells headers
    /// apart from item rows.
    /// </summary>
    public class ShoppingListDisplayGroup : BindableBase, IShoppingListDisplayItem
    {
        private string id;
        private string name;
        private int position;

        public ShoppingListDisplayType ShoppingListDisplayType { get { return ShoppingListDisplayType.Group; } }

        public string Id { get { return id; } set { SetProperty(ref id, value); } }
        public string Name { get { return name; } set { SetProperty(ref name, value); } }
        public int Position { get { return position; } set { SetProperty(ref position, value); } }
    }

    /// <summary>
    /// One visible row standing for one or more ShoppingListItem objects shown together, with a
    /// name derived from all of them.
    /// </summary>
    public class ShoppingListDisplayItem : BindableBase, IShoppingListDisplayItem
    {
        private string groupId;
        private List<ShoppingListItem> shoppingListItems;
        private string name;
        private string recipeTitle;
        private List<RecipeScaler.Token> tokens;

        public ShoppingListDisplayType ShoppingListDisplayType { get { return ShoppingListDisplayType.Item; } }
        public string GroupId { get { return groupId; } set { SetProperty(ref groupId, value); } }
        public List<ShoppingListItem> ShoppingListItems { get { return shoppingListItems; } set { SetProperty(ref shoppingListItems, value); } }
        public string Name { get { return name; } set { SetProperty(ref name, value); } }
        public List<RecipeScaler.Token> Tokens { get { return tokens; } set { SetProperty(ref tokens, value); } }

        /// <summary>
        /// The getter reads only the first item, because rows only merge items with equal IsChecked
        /// and CheckedDate (see FindSimilarShoppingListItem); an empty row reads as unchecked. The
        /// setter pushes the value to every underlying item.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                if (!ShoppingListItems.Any())
                    return false;

                return ShoppingListItems[0].IsChecked;
            }
            set
            {
                foreach (var item in ShoppingListItems)
                {
                    item.IsChecked = value;
                }

                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// The row sorts by the highest position among its items, e.g. items at 3 and 7 give 7.
        /// </summary>
        public int Position { get { return ShoppingListItems.Max(sli => sli.Position); } }

        public DateTime? CheckedDate { get { return ShoppingListItems[0].CheckedDate; } }

        /// <summary>
        /// An empty recipeTitle means "not yet built", so the getter joins each distinct recipe's
        /// title once. For example, items from recipes A, A and B give "TitleA, TitleB". When
        /// HasRecipeTitle is false, the cached value is returned unchanged.
        /// </summary>
        public string RecipeTitle
        {
            get
            {
                if (HasRecipeTitle && string.IsNullOrEmpty(recipeTitle))
                {
                    recipeTitle = string.Join(", ",
                        ShoppingListItems
                        .Where(sli => !string.IsNullOrEmpty(sli.RecipeId))
                        .GroupBy(sli => sli.RecipeId)
                        .Select(g => RecipeCollection.Instance.GetRecipeTitle(g.Key)));
                }

                return recipeTitle;
            }
        }

        /// <summary>
        /// Requires both the global show-titles setting and at least one item linked to a recipe.
        /// </summary>
        public bool HasRecipeTitle { get { return ShoppingListCollection.ShoppingListShowRecipeTitles && ShoppingListItems.Any(sli => !string.IsNullOrEmpty(sli.RecipeId)); } }

        /// <summary>
        /// The list must exist before UpdateNameAndRecipeTitle runs, since the name is derived from
        /// it; groupId is set on the field, so it raises no change notification.
        /// </summary>
        public ShoppingListDisplayItem(ShoppingListItem shoppingListItem, string groupId)
        {
            ShoppingListItems = new List<ShoppingListItem> { shoppingListItem };

            UpdateNameAndRecipeTitle();

            this.groupId = groupId;
        }

        public void AddShoppingListItem(ShoppingListItem shoppingListItem)
        {
            ShoppingListItems.Add(shoppingListItem);
            UpdateNameAndRecipeTitle();
        }

        /// <summary>
        /// Matches by Id, not by reference, so a different instance with the same Id removes the
        /// stored one; when no Id matches, nothing is removed.
        /// </summary>
        public void RemoveShoppingListItem(ShoppingListItem shoppingListItem)
        {
            ShoppingListItems.Remove(ShoppingListItems.FirstOrDefault(sli => sli.Id == shoppingListItem.Id));
            UpdateNameAndRecipeTitle();
        }

        /// <summary>
        /// The replacement is appended at the end of the list, and the name is rebuilt once by each
        /// of the two calls.
        /// </summary>
        public void UpdateShoppingListItem(ShoppingListItem previousShoppingListItem, ShoppingListItem shoppingListItem)
        {
            RemoveShoppingListItem(previousShoppingListItem);
            AddShoppingListItem(shoppingListItem);
        }

        /// <summary>
        /// Clearing recipeTitle makes the next RecipeTitle read rebuild it. IsChecked is re-raised
        /// because the first item, which IsChecked reads, may have changed.
        /// </summary>
        private void UpdateNameAndRecipeTitle()
        {
            Name = GetShoppingListDisplayItemName();
            recipeTitle = string.Empty;
            OnPropertyChanged(nameof(RecipeTitle));
            OnPropertyChanged(nameof(IsChecked));
        }

        /// <summary>
        /// Scans the category in order and returns the first row whose first item's tokens can be
        /// summed with the new item's tokens. That row must also match the new item's checked state
        /// and checked date. When no row matches, the out value is null and the result is false.
        /// </summary>
        public static bool FindSimilarShoppingListItem(ShoppingListItem shoppingListItem, IEnumerable<ShoppingListDisplayItem> categoryItems, out ShoppingListDisplayItem shoppingListDisplayItem)
        {
            foreach (var existingShoppingListItem in categoryItems)
            {
                if (RecipeScaler.AreSumableTokenLists(shoppingListItem.Tokens, existingShoppingListItem.ShoppingListItems[0].Tokens) &&
                    shoppingListItem.IsChecked == existingShoppingListItem.IsChecked &&
                    shoppingListItem.CheckedDate == existingShoppingListItem.CheckedDate)
                {
                    shoppingListDisplayItem = existingShoppingListItem;
                    return true;
                }
            }

            shoppingListDisplayItem = null;
            return false;
        }

        /// <summary>
        /// With zero items the name is empty, and with one it is that item's own name. With more,
        /// all token lists are summed and formatted.
        /// </summary>
        public string GetShoppingListDisplayItemName()
        {
            if (ShoppingListItems.Count == 0)
            {
                return string.Empty;
            }
            else if (ShoppingListItems.Count == 1)
            {
                return ShoppingListItems[0].Name;
            }

            var originalTokenList = ShoppingListItems[0].Tokens;
            var originalName = RecipeScaler.FormatTokenList(originalTokenList);
            // Both lists start from the first item: originalName keeps its text for comparison,
            // while currentTokenList accumulates the sum.
            var currentTokenList = ShoppingListItems[0].Tokens;

            foreach (var similarShoppingListItem in ShoppingListItems.Skip(1))
            {
                currentTokenList = RecipeScaler.SumTokenLists(currentTokenList, similarShoppingListItem.Tokens);
            }

            var currentName = RecipeScaler.FormatTokenList(currentTokenList);
            // When summing leaves the text unchanged, the count is prefixed instead. For example,
            // three such items give "(3) " followed by the text; otherwise the summed text alone
            // is shown.
            if (currentName == originalName)
            {
                return string.Format("({0}) {1}", ShoppingListItems.Count, currentName);
            }
            else
            {
                return currentName;
            }
        }
    }

    /// <summary>
    /// Pairs a grouping mode with its localized label for a picker.
    /// </summary>
    public class ShoppingListItemGroupTypeItem
    {
        public ShoppingListItemGroupType ShoppingListItemGroupType { get; set; }
        public string Description { get; set; }

        public static List<ShoppingListItemGroupTypeItem> ShoppingListItemGroupTypeItems = new List<ShoppingListItemGroupTypeItem>
        {
            new ShoppingListItemGroupTypeItem
            {
                ShoppingListItemGroupType = ShoppingListItemGroupType.Category,
                Description = Localization.Core.AppResources.ShoppingList_Group_by_category
            },
            new ShoppingListItemGroupTypeItem
            {
                ShoppingListItemGroupType = ShoppingListItemGroupType.Recipe,
                Description = Localization.Core.AppResources.ShoppingList_Group_by_recipe
            },
            new ShoppingListItemGroupTypeItem
            {
                ShoppingListItemGroupType = ShoppingListItemGroupType.None,
                Description = Localization.Core.AppResources.ShoppingList_No_grouping
            }
        };

        /// <summary>
        /// The getter returns the entry matching AppSettings.ShoppingListItemGroupType, or null if
        /// none matches. The setter writes through ShoppingListCollection rather than AppSettings.
        /// </summary>
        public static ShoppingListItemGroupTypeItem SelectedShoppingListItemGroupTypeItem
        {
            get
            {
                return ShoppingListItemGroupTypeItems.Where(sligt => sligt.ShoppingListItemGroupType == AppSettings.ShoppingListItemGroupType).FirstOrDefault();
            }
            set
            {
                ShoppingListCollection.ShoppingListItemGroupType = value.ShoppingListItemGroupType;
            }
        }
    }

    /// <summary>
    /// Has no members of its own; all storage behaviour comes from RepositoryBase.
    /// </summary>
    public class ShoppingListItemRepository : RepositoryBase<ShoppingListItem, ShoppingListItemRepository>
    {
    }

    /// <summary>
    /// Pairs a sort order with its localized label for a picker.
    /// </summary>
    public class ShoppingListItemSortOrderItem
    {
        public ShoppingListItemSortOrder ShoppingListItemSortOrder { get; set; }
        public string Description { get; set; }

        public static List<ShoppingListItemSortOrderItem> ShoppingListItemSortOrderItems = new List<ShoppingListItemSortOrderItem>
        {
            new ShoppingListItemSortOrderItem
            {
                ShoppingListItemSortOrder = ShoppingListItemSortOrder.Manual,
                Description = Localization.Core.AppResources.ShoppingList_Sort_manually
            },
            new ShoppingListItemSortOrderItem
            {
                ShoppingListItemSortOrder = ShoppingListItemSortOrder.Alphabetical,
                Description = Localization.Core.AppResources.ShoppingList_Sort_alphabetically
            }
        };

        /// <summary>
        /// The getter returns the entry matching AppSettings.ShoppingListItemSortOrder, or null.
        /// The setter forwards the choice to ShoppingListCollection.ShoppingListItemSortOrder.
        /// </summary>
        public static ShoppingListItemSortOrderItem SelectedShoppingListItemSortOrderItem
        {
            get
            {
                return ShoppingListItemSortOrderItems.Where(sliso => sliso.ShoppingListItemSortOrder == AppSettings.ShoppingListItemSortOrder).FirstOrDefault();
            }
            set
            {
                ShoppingListCollection.ShoppingListItemSortOrder = value.ShoppingListItemSortOrder;
            }
        }
    }
}
