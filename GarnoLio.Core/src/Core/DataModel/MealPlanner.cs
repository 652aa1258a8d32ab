/*
 * Keeps the meal planner's sharing state (a share id and a time zone) and moves it between the
 * SQLite table, sync entities and UI listeners. Local edits go through SaveChanges: it opens a
 * transaction, picks insert/update or delete, commits, then queues a planner sync. Sync-driven
 * writes use InsertOrUpdateFromSync and DeleteFromSync, which pass false for the event flag and
 * queue no sync. Every write notifies the static OnDataUpdatedEvent on the UI dispatcher with the
 * new and previous versions.
 */
using System;

using System.Threading.Tasks;
using System.Runtime.Serialization;

using Sqlite.Core;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Sync;

namespace GarnoLio.Core.DataModel
{
    [Table("MealPlanners")]
    public class MealPlanner : EntityBase<MealPlanner, MealPlannerRepository>
    {
        /// <summary>
        /// The second argument is the version returned by the base InsertOrUpdate or Delete. The
        /// flag is true from SaveChanges and false from the sync paths.
        /// </summary>
        public delegate void DataUpdated(MealPlanner mealPlanner, MealPlanner previousMealPlanner, bool raiseCollectionUpdatedEvent);
        /// <summary>
        /// Static, so one handler list serves every instance; it is null-checked before each call.
        /// </summary>
        [IgnoreDataMember]
        public static DataUpdated OnDataUpdatedEvent;

        /// <summary>
        /// GetDefaultMealPlanner always looks up this fixed id, so the same row is found each time.
        /// </summary>
        const string DefaultMealPlannerId = "44235DC0-5E4D-401D-82E2-8D71883364C7";

        string shareId;
        public string ShareId
        {
            get { return shareId; }
            // IsShared and ShareUri are both computed from shareId, so their change notifications
            // are raised here too.
            set
            {
                SetProperty(ref shareId, value);
                OnPropertyChanged(nameof(ShareUri));
                OnPropertyChanged(nameof(IsShared));
            }
        }

        string timeZone;
        public string TimeZone
        {
            get { return timeZone; }
            set { SetProperty(ref timeZone, value); }
        }

        /// <summary>
        /// Computed from shareId and kept out of both the table and serialization.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public bool IsShared { get { return !string.IsNullOrEmpty(shareId); } }

        [Ignore]
        [IgnoreDataMember]
        public string ShareUri { get { return MealPlannerSharing.ShareUri(this); } }

        /// <summary>
        /// Persists through SaveChanges, so the new share id is also queued for sync.
        /// </summary>
        public async Task CreateShareId(string timeZone)
        {
            ShareId = MealPlannerSharing.CreateShareId();
            TimeZone = timeZone;
            await SaveChanges();
        }

        /// <summary>
        /// Clearing both values makes IsShared false once saved.
        /// </summary>
        public async Task RemoveShareId()
        {
            ShareId = null;
            TimeZone = null;
            await SaveChanges();
        }

        public override void CopyFrom(MealPlanner mealPlanner)
        {
            base.CopyFrom(mealPlanner);
            ShareId = mealPlanner.ShareId;
            TimeZone = mealPlanner.TimeZone;
        }

        public override bool ValueEquals(MealPlanner mealPlanner)
        {
            return base.ValueEquals(mealPlanner) &&
                ShareId == mealPlanner.ShareId &&
                TimeZone == mealPlanner.TimeZone;
        }

        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            // The cast throws if the sync entity is not a SyncMealPlanner.
            var syncMealPlanner = (SyncMealPlanner)syncEntity;
            base.CopyToSyncEntityBase(syncEntity);
            syncMealPlanner.ShareId = ShareId;
            syncMealPlanner.TimeZone = TimeZone;
        }

        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            var syncMealPlanner = (SyncMealPlanner)syncEntity;
            base.CopyFromSyncEntityBase(syncEntity);
            ShareId = syncMealPlanner.ShareId;
            TimeZone = syncMealPlanner.TimeZone;
        }

        /// <summary>
        /// If no row exists, this returns a new, unsaved instance that carries the fixed id; it is
        /// stored only when SaveChanges runs.
        /// </summary>
        public static MealPlanner GetDefaultMealPlanner()
        {
            var repository = new MealPlannerRepository();
            var mealPlanner = repository.GetById(DefaultMealPlannerId);
            if (mealPlanner == null)
            {
                mealPlanner = new MealPlanner { Id = DefaultMealPlannerId };
            }

            return mealPlanner;
        }

        public async Task SaveChanges()
        {
            var repository = new MealPlannerRepository();
            using (var db = repository.BeginTransaction())
            {
                // LastModified is refreshed from the stored row before the insert-or-delete choice
                // below.
                LastModified = repository.GetCurrentLastModified(Id);
                IsDirty = true;

                // Example: IsDeleted true and LastModified null leads to Delete; IsDeleted true
                // with a stored value still goes through InsertOrUpdate.
                if (!IsDeleted || (IsDeleted && LastModified.HasValue))
                {
                    await InsertOrUpdate(db, raiseDataUpdatedEvent: true);
                }
                else
                {
                    await Delete(db, raiseDataUpdatedEvent: true);
                }

                repository.Commit(db);
            }

            // Runs only after the transaction has been committed and disposed.
            SyncManager.Instance.QueueMealPlannerSync(false);
        }

        public override async Task InsertOrUpdateFromSync()
        {
            var repository = new MealTypeRepository();
            using (var db = repository.BeginTransaction())
            {
                await InsertOrUpdate(db, raiseDataUpdatedEvent: false);

                repository.Commit(db);
            }
        }

        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            MealPlanner previousVersion = InsertOrUpdate(db);

            if (OnDataUpdatedEvent != null)
            {
                // Awaited, so the commit in the caller waits until the UI handlers have run.
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnDataUpdatedEvent(this, previousVersion, raiseDataUpdatedEvent));
            }
        }

        public override async Task DeleteFromSync()
        {
            var repository = new MealTypeRepository();
            using (var db = repository.BeginTransaction())
            {
                await Delete(db, raiseDataUpdatedEvent: false);

                repository.Commit(db);
            }
        }

        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            MealPlanner previousItem = Delete(db);

            if (OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnDataUpdatedEvent(this, previousItem, raiseDataUpdatedEvent));
            }
        }
    }
}
