using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.Sync
{
    /// <summary>
    /// Queues syncs of the entity types and runs them one at a time in the background through
    /// SyncClient, merging the requests that arrive while a sync runs into the next one. Nothing
    /// is queued while no account is signed in; queued syncs wait while sync is disabled.
    /// SyncStatusMessage is set while a sync runs.
    /// </summary>
    public class SyncManager : BindableBase
    {
        public static SyncManager Instance { get; } = new SyncManager();

        private readonly object queueLock = new object();
        private SyncQueueItem pendingSyncQueueItem;
        private SyncQueueItem runningSyncQueueItem;
        private CancellationTokenSource runningSyncCancellation;
        private int disabledCount;

        // Entity types synced since the app started, by the SyncQueueItem flag that requests them.
        private readonly HashSet<string> syncedEntityTypes = new HashSet<string>();

        private string syncStatusMessage;
        public string SyncStatusMessage
        {
            get { return this.syncStatusMessage; }
            private set { this.SetProperty(ref this.syncStatusMessage, value); }
        }

        /// <summary>
        /// Queues a sync of recipes. With syncIfPreviouslyRun false, recipes that have already
        /// been synced since the app started are synced again only when local changes wait to be
        /// sent. The other Queue methods work the same way.
        /// </summary>
        public void QueueRecipeSync(bool syncIfPreviouslyRun = true)
        {
            Queue(nameof(SyncQueueItem.RecipeSyncRequested), syncIfPreviouslyRun, () => HasLocalChanges<Recipe, RecipeRepository>(), i => i.RecipeSyncRequested = true);
        }

        /// <summary>
        /// Shopping lists, their items, categories and category items are synced together.
        /// </summary>
        public void QueueShoppingListSync(bool syncIfPreviouslyRun = true)
        {
            Queue(nameof(SyncQueueItem.ShoppingListSyncRequested), syncIfPreviouslyRun,
                () => HasLocalChanges<GarnoLio.Core.DataModel.ShoppingList, ShoppingListRepository>()
                    || HasLocalChanges<GarnoLio.Core.DataModel.ShoppingListItem, ShoppingListItemRepository>()
                    || HasLocalChanges<GarnoLio.Core.DataModel.ShoppingListCategory, ShoppingListCategoryRepository>()
                    || HasLocalChanges<GarnoLio.Core.DataModel.ShoppingListCategoryItem, ShoppingListCategoryItemRepository>(),
                i => i.ShoppingListSyncRequested = true);
        }

        public void QueueMealTypeSync(bool syncIfPreviouslyRun = true)
        {
            Queue(nameof(SyncQueueItem.MealTypeSyncRequested), syncIfPreviouslyRun, () => HasLocalChanges<GarnoLio.Core.DataModel.MealType, MealTypeRepository>(), i => i.MealTypeSyncRequested = true);
        }

        /// <summary>
        /// The meal planner and its meals are synced together.
        /// </summary>
        public void QueueMealPlannerSync(bool syncIfPreviouslyRun = true)
        {
            Queue(nameof(SyncQueueItem.MealPlannerSyncRequested), syncIfPreviouslyRun,
                () => HasLocalChanges<GarnoLio.Core.DataModel.MealPlanner, MealPlannerRepository>() || HasLocalChanges<GarnoLio.Core.DataModel.Meal, MealRepository>(),
                i => { i.MealPlannerSyncRequested = true; i.MealSyncRequested = true; });
        }

        public void QueueCookbookSync(bool syncIfPreviouslyRun = true)
        {
            Queue(nameof(SyncQueueItem.CookbookSyncRequested), syncIfPreviouslyRun, () => HasLocalChanges<Cookbook, CookbookRepository>(), i => i.CookbookSyncRequested = true);
        }

        public void QueueCourseSync(bool syncIfPreviouslyRun = true)
        {
            Queue(nameof(SyncQueueItem.CourseSyncRequested), syncIfPreviouslyRun, () => HasLocalChanges<Course, CourseRepository>(), i => i.CourseSyncRequested = true);
        }

        public void QueueCategorySync(bool syncIfPreviouslyRun = true)
        {
            Queue(nameof(SyncQueueItem.CategorySyncRequested), syncIfPreviouslyRun, () => HasLocalChanges<Category, CategoryRepository>(), i => i.CategorySyncRequested = true);
        }

        public void QueueCollectionSync(bool syncIfPreviouslyRun = true)
        {
            Queue(nameof(SyncQueueItem.CollectionSyncRequested), syncIfPreviouslyRun, () => HasLocalChanges<Collection, CollectionRepository>(), i => i.CollectionSyncRequested = true);
        }

        /// <summary>
        /// Queues a sync of every entity type.
        /// </summary>
        public void QueueAllSync(bool syncIfPreviouslyRun = true)
        {
            QueueRecipeSync(syncIfPreviouslyRun);
            QueueShoppingListSync(syncIfPreviouslyRun);
            QueueMealTypeSync(syncIfPreviouslyRun);
            QueueMealPlannerSync(syncIfPreviouslyRun);
            QueueCookbookSync(syncIfPreviouslyRun);
            QueueCourseSync(syncIfPreviouslyRun);
            QueueCategorySync(syncIfPreviouslyRun);
            QueueCollectionSync(syncIfPreviouslyRun);
        }

        /// <summary>
        /// Holds queued syncs until EnableSync. With cancelRunningSync a running sync is stopped
        /// and queued again, so nothing changes the database until sync is enabled again.
        /// Calls nest: each DisableSync needs its EnableSync.
        /// </summary>
        public void DisableSync(bool cancelRunningSync)
        {
            lock (queueLock)
            {
                disabledCount++;
                if (cancelRunningSync)
                {
                    runningSyncCancellation?.Cancel();
                }
            }
        }

        public void EnableSync()
        {
            lock (queueLock)
            {
                if (disabledCount > 0)
                {
                    disabledCount--;
                }

                StartNextSync();
            }
        }

        /// <summary>
        /// True when an account is signed in; otherwise tells the user to sign in first.
        /// </summary>
        public async Task<bool> CheckIsSignedIn(object sender)
        {
            if (AccountDetails.Instance.IsSignedIn)
            {
                return true;
            }

            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender,
                Localization.Core.AppResources.Account_Sign_in_to_a_GarnoLio_account,
                Localization.Core.AppResources.Licensing_Not_signed_in);
            return false;
        }

        private void Queue(string entityType, bool syncIfPreviouslyRun, Func<bool> hasLocalChanges, Action<SyncQueueItem> request)
        {
            if (!AccountDetails.Instance.IsSignedIn)
            {
                return;
            }

            lock (queueLock)
            {
                if (!syncIfPreviouslyRun && syncedEntityTypes.Contains(entityType) && !hasLocalChanges())
                {
                    return;
                }

                pendingSyncQueueItem = pendingSyncQueueItem ?? new SyncQueueItem();
                request(pendingSyncQueueItem);
                // Only the syncs asked for outright show their status.
                pendingSyncQueueItem.ShowStatus |= syncIfPreviouslyRun;
                StartNextSync();
            }
        }

        private static bool HasLocalChanges<TEntity, TRepository>()
            where TEntity : EntityBase<TEntity, TRepository>, new()
            where TRepository : RepositoryBase<TEntity, TRepository>, new()
        {
            return new TRepository().GetAllDirty().Count > 0;
        }

        // Called under queueLock.
        private void StartNextSync()
        {
            if (runningSyncQueueItem != null || disabledCount > 0 || pendingSyncQueueItem == null)
            {
                return;
            }

            runningSyncQueueItem = pendingSyncQueueItem;
            pendingSyncQueueItem = null;
            runningSyncCancellation = new CancellationTokenSource();

            var syncQueueItem = runningSyncQueueItem;
            var cancellationToken = runningSyncCancellation.Token;
            Task.Run(() => RunSync(syncQueueItem, cancellationToken));
        }

        private async Task RunSync(SyncQueueItem syncQueueItem, CancellationToken cancellationToken)
        {
            bool cancelled = false;
            try
            {
                if (syncQueueItem.ShowStatus)
                {
                    await ServiceLocator.UIDispatcher.InvokeOnUI(() => SyncStatusMessage = "Syncing");
                }

                var syncResult = await new SyncClient().Sync(syncQueueItem, cancellationToken);

                // Sync writes don't raise the collections' updated events item by item, so each
                // collection that received changes raises it once here.
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    if (syncResult.RecipeChangesFound)
                        RecipeCollection.RaiseCollectionUpdatedEvent();
                    if (syncResult.MealChangesFound)
                        MealCollection.RaiseCollectionUpdatedEvent();
                    if (syncResult.CourseChangesFound)
                        CourseCollection.RaiseCollectionUpdatedEvent();
                    if (syncResult.CategoryChangesFound)
                        CategoryCollection.RaiseCollectionUpdatedEvent();
                    if (syncResult.CollectionChangesFound)
                        CollectionCollection.RaiseCollectionUpdatedEvent();
                });

                lock (queueLock)
                {
                    foreach (var field in typeof(SyncQueueItem).GetFields())
                    {
                        if (field.Name != nameof(SyncQueueItem.ShowStatus) && (bool)field.GetValue(syncQueueItem))
                        {
                            syncedEntityTypes.Add(field.Name);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                cancelled = true;
            }
            catch (Exception)
            {
                // A failed sync (no connection, service down, refused sign in) leaves the local
                // changes dirty, so the next queued sync sends them.
            }
            finally
            {
                // Cleared before the next sync starts, so that its status is not cleared by this one.
                if (syncQueueItem.ShowStatus)
                {
                    await ServiceLocator.UIDispatcher.InvokeOnUI(() => SyncStatusMessage = null);
                }

                lock (queueLock)
                {
                    if (cancelled)
                    {
                        // Runs again after EnableSync, together with whatever was queued meanwhile.
                        foreach (var field in typeof(SyncQueueItem).GetFields())
                        {
                            if ((bool)field.GetValue(syncQueueItem))
                            {
                                pendingSyncQueueItem = pendingSyncQueueItem ?? new SyncQueueItem();
                                field.SetValue(pendingSyncQueueItem, true);
                            }
                        }
                    }

                    runningSyncQueueItem = null;
                    runningSyncCancellation = null;
                    StartNextSync();
                }
            }
        }
    }
}
