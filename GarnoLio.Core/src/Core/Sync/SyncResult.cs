/*
 * Reports, through one settable boolean per data kind, whether changes were found; each starts
 * false, so unset kinds read as unchanged.
 */
namespace GarnoLio.Core.Sync
{
    public class SyncResult
    {
        public bool RecipeChangesFound { get; set; }
        public bool ShoppingListChangesFound { get; set; }
        public bool MealChangesFound { get; set; }
        public bool CourseChangesFound { get; set; }
        public bool CategoryChangesFound { get; set; }
        public bool CollectionChangesFound { get; set; }
        /// <summary>
        /// Shopping list categories and their items get their own flags here, though the request
        /// flags cover only shopping lists.
        /// </summary>
        public bool ShoppingListCategoryChangesFound { get; set; }
        public bool ShoppingListCategoryItemChangesFound { get; set; }
        public bool MealTypeChangesFound { get; set; }
        public bool MealPlannerChangesFound { get; set; }
        public bool CookbookChangesFound { get; set; }
    }
}
