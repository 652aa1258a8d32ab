/*
 * Defines a shopping list category stored in the SQLite table ShoppingListCategories, with a
 * hidden flag, a name and a sort position. Local saves open a repository transaction, refresh
 * LastModified from the repository, mark the entity dirty, choose between InsertOrUpdate and
 * Delete, commit, and then queue a shopping list sync. Sync-originated writes use the same
 * InsertOrUpdate and Delete overloads inside their own transaction, but with the raise flag false
 * and without queueing a sync. After every insert, update or delete, the static OnDataUpdatedEvent
 * handler is called on the UI dispatcher with the new entity and the previous version.
 */
using Sqlite.Core;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    [Table("ShoppingListCategories")]
    public class ShoppingListCategory : EntityBase<ShoppingListCategory, ShoppingListCategoryRepository>
    {
        private bool isHidden;
        private string name;
        private int position;

        /// <summary>
        /// Receives the entity as written, the previous version returned by the base InsertOrUpdate
        /// or Delete, and the caller's raise flag, which is passed through unchanged.
        /// </summary>
        public delegate void DataUpdated(
            ShoppingListCategory shoppingListCategory,
            ShoppingListCategory previousShoppingListCategory,
            bool raiseCollectionUpdatedEvent);

        /// <summary>
        /// One static handler is shared by every instance, so assigning with = replaces any
        /// handlers already attached; it is also excluded from data-contract serialization.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public static DataUpdated OnDataUpdatedEvent;

        #region Properties

        public bool IsHidden
        {
            get
            {
                return isHidden;
            }

            set
            {
                SetProperty(ref isHidden, value, nameof(IsHidden));
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                SetProperty(ref name, value, nameof(Name));
            }
        }

        public int Position
        {
            get
            {
                return position;
            }

            set
            {
                SetProperty(ref position, value, nameof(Position));
            }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// The base copy runs first for the shared entity fields, then the three properties are
        /// assigned through their setters.
        /// </summary>
        public override void CopyFrom(ShoppingListCategory shoppingListCategory)
        {
            base.CopyFrom(shoppingListCategory);

            IsHidden = shoppingListCategory.IsHidden;
            Name = shoppingListCategory.Name;
            Position = shoppingListCategory.Position;
        }

        /// <summary>
        /// All three properties must match in addition to the base comparison; Name uses string
        /// equality, so two null names count as equal.
        /// </summary>
        public override bool ValueEquals(ShoppingListCategory shoppingListCategory)
        {
            return base.ValueEquals(shoppingListCategory) &&
                IsHidden == shoppingListCategory.IsHidden &&
                Name == shoppingListCategory.Name &&
                Position == shoppingListCategory.Position;
        }

        public override void CopyToSyncEntity(GarnoLio.Core.Interface.DataModel.SyncEntityBase syncEntity)
        {
            // The cast throws InvalidCastException unless the sync entity is a
            // SyncShoppingListCategory.
            var syncShoppingListCategory = (Interface.DataModel.SyncEntities.SyncShoppingListCategory)syncEntity;

            CopyToSyncEntityBase(syncEntity);

            syncShoppingListCategory.IsHidden = IsHidden;
            syncShoppingListCategory.Name = Name;
            syncShoppingListCategory.Position = Position;
        }

        public override void CopyFromSyncEntity(GarnoLio.Core.Interface.DataModel.SyncEntityBase syncEntity)
        {
            var syncShoppingListCategory = (Interface.DataModel.SyncEntities.SyncShoppingListCategory)syncEntity;

            CopyFromSyncEntityBase(syncEntity);

            IsHidden = syncShoppingListCategory.IsHidden;
            Name = syncShoppingListCategory.Name;
            Position = syncShoppingListCategory.Position;
        }

        #endregion Public methods

        #region Public static methods

        /// <summary>
        /// The new category is placed after the highest existing position, e.g. existing positions
        /// 0, 3 and 5 give 6. With an empty collection it goes just after the Other category's
        /// position. It is saved through SaveChanges, so a sync is queued.
        /// </summary>
        public static async Task AddNew(string name)
        {
            await new ShoppingListCategory
            {
                Name = name,
                Position = ShoppingListCategoryCollection.Instance.List.Count > 0
                    ? ShoppingListCategoryCollection.Instance.List.Max(sl => sl.Position) + 1
                    : ShoppingListCategoryData.OtherCategory.Position + 1
            }.SaveChanges();
        }

        public async Task SaveShoppingListCategoryFromEdit()
        {
            // Saving first lets the rebuilt display items pick up the changed name or position.
            await SaveChanges();
            ShoppingListCollection.Instance.CreateShoppingListDisplayItemsForAllLists();
        }

        public async Task DeleteShoppingListCategoryFromEdit()
        {
            // The row is not removed; the category is only marked hidden and saved.
            await HideShoppingListCategory();
            ShoppingListCollection.Instance.CreateShoppingListDisplayItemsForAllLists();
        }

        private async Task HideShoppingListCategory()
        {
            IsHidden = true;

            await SaveChanges();
        }

        /// <summary>
        /// Saves all given shopping list category changes in one transaction and queues a shopping list sync.
        /// </summary>
        /// <param name="shoppingListCategories"></param>
        public static async Task SaveAllChanges(IEnumerable<ShoppingListCategory> shoppingListCategories, bool raiseDataUpdatedEvent)
        {
            // Every category shares one transaction, and one sync is queued after the single
            // commit rather than once per item.
            var repository = new ShoppingListCategoryRepository();

            using (var db = repository.BeginTransaction())
            {
                foreach (var shoppingListCategory in shoppingListCategories)
                {
                    // LastModified is reloaded from the repository for this Id before the write,
                    // replacing any value held in memory.
                    shoppingListCategory.LastModified = repository.GetCurrentLastModified(shoppingListCategory.Id);
                    shoppingListCategory.IsDirty = true;

                    // A deleted category still goes through InsertOrUpdate when the repository
                    // returned a LastModified value, so its row is kept with the deleted flag.
                    // Only a deleted category with no such value is removed with Delete.
                    if (!shoppingListCategory.IsDeleted || (shoppingListCategory.IsDeleted && shoppingListCategory.LastModified.HasValue))
                    {
                        await shoppingListCategory.InsertOrUpdate(db, raiseDataUpdatedEvent);
                    }
                    else
                    {
                        await shoppingListCategory.Delete(db, raiseDataUpdatedEvent);
                    }
                }

                repository.Commit(db);
            }

            Sync.SyncManager.Instance.QueueShoppingListSync(false);
        }

        public async Task SaveChanges()
        {
            var repository = new ShoppingListCategoryRepository();

            using (var db = repository.BeginTransaction())
            {
                LastModified = repository.GetCurrentLastModified(Id);
                IsDirty = true;

                // The same insert-or-delete rule as SaveAllChanges applies here, with the handler
                // always told to raise.
                if (!IsDeleted || (IsDeleted && LastModified.HasValue))
                {
                    await InsertOrUpdate(db, true);
                }
                else
                {
                    await Delete(db, true);
                }

                repository.Commit(db);
            }

            Sync.SyncManager.Instance.QueueShoppingListSync(false);
        }

        /// <summary>
        /// LastModified and IsDirty are left as received and no sync is queued, so incoming data is
        /// stored as-is.
        /// </summary>
        public override async Task InsertOrUpdateFromSync()
        {
            var repository = new ShoppingListCategoryRepository();

            using (var db = repository.BeginTransaction())
            {
                await InsertOrUpdate(db, false);

                repository.Commit(db);
            }
        }

        /// <summary>
        /// The base InsertOrUpdate returns the previous version. The handler is awaited on the UI
        /// thread and is still invoked when the raise flag is false; the flag only reaches the
        /// handler.
        /// </summary>
        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousVersion = InsertOrUpdate(db);

            if (OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    OnDataUpdatedEvent(this, previousVersion, raiseDataUpdatedEvent);
                });
            }
        }

        /// <summary>
        /// Like InsertOrUpdateFromSync, this passes false and queues no sync.
        /// </summary>
        public override async Task DeleteFromSync()
        {
            var repository = new ShoppingListCategoryRepository();

            using (var db = repository.BeginTransaction())
            {
                await Delete(db, false);

                repository.Commit(db);
            }
        }

        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            // The base Delete returns the item as it was before removal, and the handler receives
            // it as the previous version.
            var previousItem = Delete(db);

            if (OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    OnDataUpdatedEvent(this, previousItem, raiseDataUpdatedEvent);
                });
            }
        }

        #endregion Public static methods
    }
}
