/*
 * Pairs with SyncRequest: each of the twelve properties here matches one request property there,
 * by entity type and in the same order.
 */
using GarnoLio.Core.Interface.DataModel.SyncEntities;

namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// The service's answer to a SyncRequest: a response for each entity type that was requested.
    /// </summary>
    public class SyncResponse
    {
        /// <summary>
        /// Unlike the lists inside SyncEntityResponse, these properties have no initializer, so
        /// each is null unless the answer sets it; check for null before use.
        /// </summary>
        public SyncEntityResponse<SyncRecipe> RecipeSyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncShoppingList> ShoppingListSyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncShoppingListItem> ShoppingListItemSyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncShoppingListCategory> ShoppingListCategorySyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncShoppingListCategoryItem> ShoppingListCategoryItemSyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncMeal> MealSyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncCourse> CourseSyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncCategory> CategorySyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncCollection> CollectionSyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncMealType> MealTypeSyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncMealPlanner> MealPlannerSyncEntityResponse { get; set; }
        public SyncEntityResponse<SyncCookbook> CookbookSyncEntityResponse { get; set; }
    }
}
