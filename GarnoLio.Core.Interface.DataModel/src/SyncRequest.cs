using System;
using GarnoLio.Core.Interface.DataModel.SyncEntities;

namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// One round of a sync run: a request for each entity type the run covers; the others stay
    /// null.
    /// </summary>
    public class SyncRequest
    {
        /// <summary>
        /// The watermark of an entity type that has never been synced.
        /// </summary>
        public static readonly DateTime MinLastSyncMaxLastModified = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public SyncEntityRequest<SyncRecipe> RecipeSyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncShoppingList> ShoppingListSyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncShoppingListItem> ShoppingListItemSyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncShoppingListCategory> ShoppingListCategorySyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncShoppingListCategoryItem> ShoppingListCategoryItemSyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncMeal> MealSyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncCourse> CourseSyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncCategory> CategorySyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncCollection> CollectionSyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncMealType> MealTypeSyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncMealPlanner> MealPlannerSyncEntityRequest { get; set; }
        public SyncEntityRequest<SyncCookbook> CookbookSyncEntityRequest { get; set; }
    }
}
