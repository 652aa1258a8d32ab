/*
 * Stores a named recipe collection through a CollectionRepository transaction and copies it to and
 * from a SyncCollection. Local edits use SaveChanges: it reloads the stored LastModified, marks
 * the row dirty, picks insert/update or delete, commits, and then queues a collection sync. The
 * sync-driven methods run the same insert or delete with the event flag set to false and queue
 * nothing. All persistence ends in two overloads that call the static OnDataUpdatedEvent handler
 * on the UI dispatcher. The edit helpers then change recipe references through
 * RecipeCollection.Instance.
 */
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Sync;
using Sqlite.Core;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    [Table("Collections")]
    public class Collection : EntityBase<Collection, CollectionRepository>
    {
        /// <summary>
        /// A static handler shared across all Collection instances. It is only invoked when
        /// non-null.
        /// </summary>
        [IgnoreDataMember]
        public static DataUpdated OnDataUpdatedEvent;

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                SetProperty(ref name, value, "Name");
            }
        }

        public override void CopyFrom(Collection collection)
        {
            base.CopyFrom(collection);

            Name = collection.Name;
        }

        public override bool ValueEquals(Collection collection)
        {
            return base.ValueEquals(collection) && Name == collection.Name;
        }

        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            // Passing anything but a SyncCollection throws InvalidCastException here.
            var sync = (SyncCollection)syncEntity;

            CopyToSyncEntityBase(syncEntity);

            sync.Name = Name;
        }

        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            var sync = (SyncCollection)syncEntity;

            CopyFromSyncEntityBase(syncEntity);

            Name = sync.Name;
        }

        public static async Task AddNew(string name)
        {
            var newCollection = new Collection()
            {
                Name = name
            };

            await newCollection.SaveChanges();
        }

        public async Task DeleteCollection()
        {
            IsDeleted = true;
            await SaveChanges();
        }

        /// <summary>
        /// The save must commit before recipes are moved from originalCollection to this instance.
        /// </summary>
        public async Task SaveCollectionFromEdit(Collection originalCollection)
        {
            await SaveChanges();

            await RecipeCollection.Instance.UpdateRecipeCollections(originalCollection, this);
        }

        /// <summary>
        /// Deletion is saved first; only afterwards are the recipes' references to this collection
        /// removed.
        /// </summary>
        public async Task DeleteCollectionFromEdit()
        {
            await DeleteCollection();

            await RecipeCollection.Instance.RemoveRecipeCollections(this);
        }

        public async Task SaveChanges()
        {
            var repository = new CollectionRepository();

            using (var db = repository.BeginTransaction())
            {
                // This overwrites the object's LastModified with the database value for this Id. A
                // null result means no stored value exists for that Id.
                LastModified = repository.GetCurrentLastModified(this.Id);
                IsDirty = true;

                // For example, a deleted collection with a stored LastModified is updated in place
                // with IsDeleted and IsDirty set. One with a null LastModified is deleted from the
                // table instead.
                if (!IsDeleted || (IsDeleted && LastModified.HasValue)) // if deleted but hasn't existed on server yet don't insert
                {
                    await InsertOrUpdate(db, true);
                }
                else
                {
                    await Delete(db, true);
                }

                repository.Commit(db);
            }
            // Queued outside the using block, so the commit has already happened.
            SyncManager.Instance.QueueCollectionSync(false);
        }

        public override async Task InsertOrUpdateFromSync()
        {
            var repository = new CollectionRepository();

            using (var db = repository.BeginTransaction())
            {
                await InsertOrUpdate(db, false);

                repository.Commit(db);
            }
        }

        /// <summary>
        /// The base InsertOrUpdate writes through the given connection, so the caller owns the
        /// transaction and the commit. Its return value reaches the handler as the previous
        /// collection.
        /// </summary>
        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousVersion = InsertOrUpdate(db);

            if (Collection.OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    Collection.OnDataUpdatedEvent.Invoke(this, previousVersion, raiseDataUpdatedEvent);
                });
            }
        }

        public override async Task DeleteFromSync()
        {
            var repository = new CollectionRepository();

            using (var db = repository.BeginTransaction())
            {
                await Delete(db, false);

                repository.Commit(db);
            }
        }

        /// <summary>
        /// Same pattern as InsertOrUpdate, but the handler receives the return value of the base
        /// Delete.
        /// </summary>
        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousItem = Delete(db);

            if (Collection.OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    Collection.OnDataUpdatedEvent.Invoke(this, previousItem, raiseDataUpdatedEvent);
                });
            }
        }

        /// <summary>
        /// raiseCollectionUpdatedEvent is true for local saves and false for sync-applied changes.
        /// </summary>
        public delegate void DataUpdated(Collection collection, Collection previousCollection, bool raiseCollectionUpdatedEvent);
    }

    public class CollectionRepository : RepositoryBase<Collection, CollectionRepository>
    {

    }
}
