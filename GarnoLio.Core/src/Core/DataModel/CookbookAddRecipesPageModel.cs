/*
 * Drives the page where the user picks recipes to add to a cookbook. PopulateAddToCookbookItems
 * rebuilds a flat list of selectable items: it searches recipes by QueryText, optionally drops
 * those already in EditingCookbook, then either lists them plainly or places them under chapter
 * header items by course or category, with every item starting checked. The grouping choice lives
 * in AppSettings, which CookbookAddRecipeGroupTypeItem also reads, and changing it through the
 * radio-button properties or SelectedCookbookAddRecipeGroupType rebuilds the list. Checking a
 * chapter cascades to the recipes under it, and each selection change recomputes AllItemsSelected
 * and SelectedItemsCount. AddToCookbookItems must be populated before the select and count methods
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using GarnoLio.Core.Common;

using Localization.Core;

namespace GarnoLio.Core.DataModel
{

    //========================================================================
    // Class: CookbookAddRecipesPageModel
    //
    // Info about the recipes that are shown in the Cookbook Add Recipes page
    //========================================================================

    public class CookbookAddRecipesPageModel : BindableBase
    {

        // Class that used created a temporary model to group recipes by courses/categories

        private class AddToCookbookItemGroup
        {
            /// <summary>
            /// False only for the catch-all group of recipes with no course or category; the sort
            /// in CreateAddToCookbookItems uses this to put that group last.
            /// </summary>
            public bool HasCourseOrCategory { get; set; }
            /// <summary>
            /// Either the course or category name itself, or the localized "no course"/"no
            /// category" text for the catch-all group.
            /// </summary>
            public string Title { get; set; }
            /// <summary>
            /// A recipe with several courses or categories is listed in each of their groups.
            /// </summary>
            public List<Recipe> Recipes { get; set; }
        }



        private Cookbook editingCookbook;
        private string queryText = String.Empty;
        private ObservableCollection<SelectableObject<AddToCookbookItem>> addToCookbookItems;
        private int selectedItemsCount;
        private bool allItemsSelected;
        /// <summary>
        /// Starts true, so the first population already excludes recipes that are in
        /// EditingCookbook.
        /// </summary>
        private bool hideRecipesAlreadyInCookbook = true;

        // Properties

        public Cookbook EditingCookbook
        {
            get { return editingCookbook; }
            set { SetProperty(ref editingCookbook, value); }
        }
        public string QueryText
        {
            get { return queryText; }
            set { SetProperty(ref queryText, value); }
        }
        public ObservableCollection<SelectableObject<AddToCookbookItem>> AddToCookbookItems
        {
            get { return addToCookbookItems; }
            set { SetProperty(ref addToCookbookItems, value); }
        }
        public int SelectedItemsCount
        {
            get { return selectedItemsCount; }
            // ItemsSelectedText is computed from the count and has no field of its own, so its
            // change must be raised here for the footer text to refresh.
            set { SetProperty(ref selectedItemsCount, value); OnPropertyChanged("ItemsSelectedText"); }
        }
        public bool AllItemsSelected
        {
            get { return allItemsSelected; }
            set { SetProperty(ref allItemsSelected, value); }
        }
        public string ItemsSelectedText
        {
            // The localized "selected" text is wrapped in parentheses and used as the format
            // string, with SelectedItemsCount as its argument, then appended to the "select
            // recipes" text.
            get { return AppResources.Cookbook_Select_recipes + " " + String.Format("(" + AppResources.AddToShoppingList_NUMBEROFITEMS_selected + ")", SelectedItemsCount); }
        }
        public bool HideRecipesAlreadyInCookbook
        {
            get { return hideRecipesAlreadyInCookbook; }
            set { SetProperty(ref hideRecipesAlreadyInCookbook, value); }
        }
        /// <summary>
        /// Each of the three radio-button properties reads true only when its type is the stored
        /// grouping, so at most one of them is true at a time.
        /// </summary>
        public bool CookbookAddRecipeGroupingCourseIsChecked
        {
            get { return GetSelectedCookbookAddRecipeGroupType(CookbookAddRecipeGroupType.Course); }
            set { SetSelectedCookbookAddRecipeGroupType(CookbookAddRecipeGroupType.Course, value, "CookbookAddRecipeGroupingCourseIsChecked"); }
        }
        public bool CookbookAddRecipeGroupingCategoryIsChecked
        {
            get { return GetSelectedCookbookAddRecipeGroupType(CookbookAddRecipeGroupType.Category); }
            set { SetSelectedCookbookAddRecipeGroupType(CookbookAddRecipeGroupType.Category, value, "CookbookAddRecipeGroupingCategoryIsChecked"); }
        }
        public bool CookbookAddRecipeGroupingNoneIsChecked
        {
            get { return GetSelectedCookbookAddRecipeGroupType(CookbookAddRecipeGroupType.None); }
            set { SetSelectedCookbookAddRecipeGroupType(CookbookAddRecipeGroupType.None, value, "CookbookAddRecipeGroupingNoneIsChecked"); }
        }
        public CookbookAddRecipeGroupTypeItem SelectedCookbookAddRecipeGroupTypeItem
        {
            // Looks up the matching option entry for display; null if the stored setting is not
            // one of the three entries.
            get { return CookbookAddRecipeGroupTypeItem.AllItems.FirstOrDefault(i => i.CookbookAddRecipeGroupType == SelectedCookbookAddRecipeGroupType); }
        }
        public CookbookAddRecipeGroupType SelectedCookbookAddRecipeGroupType
        {
            get { return AppSettings.CookbookAddRecipeGroupType; }
            // Writes the setting and rebuilds the list, but, unlike the radio-button setters,
            // raises no property-change notification.
            set { AppSettings.CookbookAddRecipeGroupType = value; PopulateAddToCookbookItems(); }
        }


        //========================================================================
        // GetSelectedCookbookAddRecipeGroupType
        //
        // Get if the specified app setting is checked
        //========================================================================

        public bool GetSelectedCookbookAddRecipeGroupType(CookbookAddRecipeGroupType cookbookAddRecipeGroupType)
        {
            return (AppSettings.CookbookAddRecipeGroupType == cookbookAddRecipeGroupType);
        }


        //========================================================================
        // SetSelectedCookbookAddRecipeGroupType
        //
        // Stores the selected grouping and repopulates the recipe list
        //========================================================================

        public void SetSelectedCookbookAddRecipeGroupType(CookbookAddRecipeGroupType cookbookAddRecipeGroupType, bool value, string propertyName)
        {
            // Only a true value changes the setting. A false value, sent when a radio button is
            // unchecked, leaves the stored grouping alone, yet still raises the change and
            // rebuilds the list, so switching buttons can cause two rebuilds.
            if (value)
            {
                AppSettings.CookbookAddRecipeGroupType = cookbookAddRecipeGroupType;
            }

            OnPropertyChanged(propertyName);
            PopulateAddToCookbookItems();
        }


        //========================================================================
        // AddToCookbookItemChecked
        //
        // Updates the items under a checked chapter and the selected count
        //========================================================================

        public void AddToCookbookItemChecked(SelectableObject<AddToCookbookItem> selectableAddToCookbookItem)
        {
            // The cascade runs first so that the recount includes recipes whose state a chapter
            // toggle just changed.
            AddToCookBookItemChecked(AddToCookbookItems, selectableAddToCookbookItem);
            UpdateSelectedItemsCount();
        }


        //========================================================================
        // AddToCookbookItemClicked
        //
        // Toggles the value when clicked + calls AddToCookbookItemChecked
        //========================================================================

        public void AddToCookbookItemClicked(SelectableObject<AddToCookbookItem> selectableAddToCookbookItem)
        {
            // The toggle happens before the cascade, so the chapter's new state is the one copied
            // to its recipes.
            selectableAddToCookbookItem.IsChecked = !selectableAddToCookbookItem.IsChecked;
            AddToCookbookItemChecked(selectableAddToCookbookItem);
        }


        //========================================================================
        // SelectAll
        //
        // Checks all recipe checkboxes
        //========================================================================

        public void SelectAll()
        {
            // Chapter headers are checked too, although only recipe items are counted afterwards.
            foreach (SelectableObject<AddToCookbookItem> item in AddToCookbookItems)
            {
                item.IsChecked = true;
            }
            UpdateSelectedItemsCount();
        }


        //========================================================================
        // UnselectAll
        // 
        // Unchecks all recipe checkboxes
        //========================================================================

        public void UnselectAll()
        {
            foreach (SelectableObject<AddToCookbookItem> item in AddToCookbookItems)
            {
                item.IsChecked = false;
            }
            UpdateSelectedItemsCount();
        }


        //========================================================================
        // UpdateSelectedItemsCount
        //
        // Update the boolean for select all checkbox + the total number of recipes
        // selected by the user for the footer
        //========================================================================

        private void UpdateSelectedItemsCount()
        {
            // Only recipe items count, headers are ignored. Example: one chapter and three recipes
            // with two checked gives SelectedItemsCount 2 and AllItemsSelected false. With no
            // recipe items, All returns true, so an empty list reads as all selected.
            AllItemsSelected = AddToCookbookItems.Where(i => i.Value.ItemType == AddToCookbookItemType.Recipe).All(i => i.IsChecked);
            SelectedItemsCount = AddToCookbookItems.Where(i => i.Value.ItemType == AddToCookbookItemType.Recipe).Count(i => i.IsChecked);
        }


        //========================================================================
        // AddSelectedCookbookItems
        //
        // Adds any selected recipes to the currently editing cookbook
        //========================================================================

        public void AddSelectedCookbookItems(Action<string> showToast)
        {
            // When a search was active, the query is cleared and the list rebuilt from all
            // recipes, which also drops the newly added ones while hiding is on. Otherwise this
            // method does not rebuild the list and only recomputes the counts.
            EditingCookbook.AddSelectedAddToCookbookItems(AddToCookbookItems, showToast);
            if (!String.IsNullOrEmpty(QueryText))
            {
                QueryText = String.Empty;
                PopulateAddToCookbookItems();
            }
            else
            {
                UpdateSelectedItemsCount();
            }
        }

        //========================================================================
        // HideRecipesAlreadyInCookbookClicked
        //
        // Action to take when the "Hide recipes already in cookbook" item is clicked
        //========================================================================

        public void HideRecipesAlreadyInCookbookClicked()
        {
            // Rebuilds using the current HideRecipesAlreadyInCookbook value; the flag itself is
            // not changed here.
            PopulateAddToCookbookItems();
        }




        //========================================================================
        // AddToCookBookItemChecked
        //
        // On the AddRecipes UI Page, if one of the chapter headers is pressed, then 
        // set the values for all the listms under the header
        //========================================================================

        public void AddToCookBookItemChecked(ObservableCollection<SelectableObject<AddToCookbookItem>> addToCookbookItems, SelectableObject<AddToCookbookItem> selectableAddToCookbookItem)
        {
            // Recipe items need no cascade; only a chapter header changes other items.
            if (selectableAddToCookbookItem.Value.ItemType == AddToCookbookItemType.Chapter)
            {
                // SkipWhile finds the clicked header by reference, and TakeWhile keeps that header
                // and the recipe items after it, stopping at the next chapter. Example: for
                // [ChapterA, r1, r2, ChapterB, r3], clicking ChapterA yields ChapterA, r1, r2. The
                // same recipe under another chapter is a separate item and is not affected. ToList
                // collects the range before any IsChecked changes.
                foreach (SelectableObject<AddToCookbookItem> item in addToCookbookItems.SkipWhile(i => i != selectableAddToCookbookItem).TakeWhile(i => i == selectableAddToCookbookItem || i.Value.ItemType == AddToCookbookItemType.Recipe).ToList())
                {
                    item.IsChecked = selectableAddToCookbookItem.IsChecked;
                }
            }
        }


        //========================================================================
        // AllRecipesAddToCookbook
        // 
        // All the recipes are in the cookbook if the Add To Cookbook Recipes list 
        // is empty and the search box is empty
        //========================================================================

        public bool AllRecipesAddToCookbook
        {
            // With an empty query, an empty list means no recipe is left to offer: with hiding on,
            // every recipe is already in the cookbook. It is also true when there are no recipes
            // at all.
            get { return AddToCookbookItems.Count() == 0 && String.IsNullOrEmpty(QueryText); }
        }


        //========================================================================
        // PopulateAddToCookbookItems
        //
        // Sets the data for the recipes in the AddToCookbookItems collection
        //========================================================================

        public void PopulateAddToCookbookItems()
        {
            var recipes = GetRecipes();
            AddToCookbookItems = CreateAddToCookbookItems(recipes);
            
            // Every rebuilt item starts checked, so after this AllItemsSelected is true and
            // SelectedItemsCount equals the number of recipe rows.
            UpdateSelectedItemsCount();
        }


        //========================================================================
        // GetRecipes
        //
        // Get back the recipes or search results based on the input parameters
        //========================================================================

        private List<Recipe> GetRecipes()
        {
            // The search returns its results ordered by title match; the filter below removes
            // entries from this list in place.
            List<Recipe> results = RecipeCollection.Instance.SearchRecipesForAllWordsOrderedByTitleMatch(QueryText);

            // Remove the recipes that are already in the cookbook
            if (HideRecipesAlreadyInCookbook)
            {
                // Only recipe-type cookbook items contribute ids, and recipes are matched by Id.
                List<string> cookbookRecipeIds = EditingCookbook.CookbookItems.Where(i => i.ItemType == CookbookItemType.Recipe).Select(i => i.RecipeId).ToList();
                results.RemoveAll(r => cookbookRecipeIds.Contains(r.Id));
            }

            return results;
        }


        //========================================================================
        // CreateAddToCookbookItems
        //
        // Create the cookbook item data
        //========================================================================

        private ObservableCollection<SelectableObject<AddToCookbookItem>> CreateAddToCookbookItems(List<Recipe> recipes)
        {
            var cookbookItems = new ObservableCollection<SelectableObject<AddToCookbookItem>>();

            // Course and Category build a chapter-grouped list; any other value, such as None,
            // gives the flat list in the else branch.
            if ((AppSettings.CookbookAddRecipeGroupType == CookbookAddRecipeGroupType.Course) ||
                (AppSettings.CookbookAddRecipeGroupType == CookbookAddRecipeGroupType.Category))
            {
                IEnumerable<AddToCookbookItemGroup> groups, misc;

                if (AppSettings.CookbookAddRecipeGroupType == CookbookAddRecipeGroupType.Course)
                {
                    // SelectMany pairs each recipe with each of its courses, and GroupBy makes one
                    // group per distinct course name in first-seen order, with recipes kept in
                    // search order. Example: r1 with Main and Dessert and r2 with Main gives Main
                    // [r1, r2] and Dessert [r1].
                    groups = recipes.Where(r => r.Courses.Any())
                            .SelectMany(r => r.Courses.Select(c => new { Recipe = r, RecipeCourse = c }))
                            .GroupBy(rc => rc.RecipeCourse)
                            .Select(g => new AddToCookbookItemGroup() { HasCourseOrCategory = true, Title = g.Key, Recipes = g.Select(x => x.Recipe).ToList() });

                    // Every recipe without a course gets the same empty key, so this yields at
                    // most one group, and none when every recipe has a course.
                    misc = recipes.Where(r => !r.Courses.Any())
                            .Select(r => new { Recipe = r, RecipeCourse = String.Empty })
                            .GroupBy(rc => rc.RecipeCourse)
                            .Select(g => new AddToCookbookItemGroup() { HasCourseOrCategory = false, Title = AppResources.RecipeFormatting_NoCourseDescription, Recipes = g.Select(x => x.Recipe).ToList() });
                }
                else
                {
                    // Same grouping as for courses, but keyed by category name.
                    groups = recipes.Where(r => r.Categories.Any())
                            .SelectMany(r => r.Categories.Select(c => new { Recipe = r, RecipeCourse = c }))
                            .GroupBy(rc => rc.RecipeCourse)
                            .Select(g => new AddToCookbookItemGroup() { HasCourseOrCategory = true, Title = g.Key, Recipes = g.Select(x => x.Recipe).ToList() });

                    misc = recipes.Where(r => !r.Categories.Any())
                            .Select(r => new { Recipe = r, RecipeCourse = String.Empty })
                            .GroupBy(rc => rc.RecipeCourse)
                            .Select(g => new AddToCookbookItemGroup() { HasCourseOrCategory = false, Title = AppResources.RecipeFormatting_NoCategoryDescription, Recipes = g.Select(x => x.Recipe).ToList() });
                }


                // The group objects are all distinct and use reference equality, so Union only
                // joins the sequences. Sorting descending on the flag puts named groups first and
                // the catch-all last, then orders each part by title.
                foreach (var group in groups.Union(misc).ToList().OrderByDescending(c => c.HasCourseOrCategory).ThenBy(c => c.Title))
                {
                    // Each group becomes a checked chapter header followed by its recipes, which
                    // is the layout the chapter cascade relies on.
                    cookbookItems.Add(new SelectableObject<AddToCookbookItem> { Value = AddToCookbookItem.CreateChapterCookbookItem(group.Title), IsChecked = true });

                    foreach (var r in group.Recipes)
                    {
                        // The second argument is true for recipes under a chapter and false in the
                        // flat list below.
                        cookbookItems.Add(new SelectableObject<AddToCookbookItem> { Value = AddToCookbookItem.CreateRecipeCookbookItem(r, true), IsChecked = true });
                    }
                }
            }
            else
            {
                foreach (var r in recipes)
                {
                    // With no grouping there are no chapter headers, so clicking an item never
                    // cascades.
                    cookbookItems.Add(new SelectableObject<AddToCookbookItem> { Value = AddToCookbookItem.CreateRecipeCookbookItem(r, false), IsChecked = true });
                }
            }


            return cookbookItems;
        }
    }
}
