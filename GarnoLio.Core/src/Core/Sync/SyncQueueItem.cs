/*
 * Groups public boolean flags naming which data kinds to sync; every field starts false, so a new
 * item requests nothing until set.
 */
namespace GarnoLio.Core.Sync
{
    public class SyncQueueItem
    {
        public bool ShowStatus;
        public bool RecipeSyncRequested;
        public bool ShoppingListSyncRequested;
        public bool MealSyncRequested;
        public bool CourseSyncRequested;
        public bool CategorySyncRequested;
        public bool CollectionSyncRequested;
        public bool MealTypeSyncRequested;
        public bool MealPlannerSyncRequested;
        public bool CookbookSyncRequested;
    }
}
