using GarnoLio.Core.Common;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Sync;
using Sqlite.Core;
using System;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Base for synced entities: a string Id key, a soft-delete flag, a dirty flag for pending
    /// sync, a version number and the last sync time.
    /// </summary>
    public abstract class EntityBase<TEntityBase, TRepository> : BindableBase
        where TEntityBase : EntityBase<TEntityBase, TRepository>, new()
        where TRepository : RepositoryBase<TEntityBase, TRepository>, new()
    {
        [PrimaryKey]
        public string Id { get => id; set => SetProperty(ref id, value); }
        private string id;

        public bool IsDeleted { get => isDeleted; set => SetProperty(ref isDeleted, value); }
        private bool isDeleted;

        public bool IsDirty { get => isDirty; set => SetProperty(ref isDirty, value); }
        private bool isDirty;

        public int VersionNo { get => versionNo; set => SetProperty(ref versionNo, value); }
        private int versionNo;

        /// <summary>
        /// Null until the entity has been synced; SaveChanges relies on this to choose a hard
        /// delete.
        /// </summary>
        public DateTime? LastModified { get => lastModified; set => SetProperty(ref lastModified, value); }
        private DateTime? lastModified;


        public EntityBase()
        {
        }

        // Copies fields from one entity to another.
        public virtual void CopyFrom(TEntityBase entity)
        {
            Id = entity.Id;
            IsDeleted = entity.IsDeleted;
            IsDirty = entity.IsDirty;
            VersionNo = entity.VersionNo;
            LastModified = entity.LastModified;
        }

        // Compares two entities by value using fields.
        public virtual bool ValueEquals(TEntityBase entity)
        {
            return

                Id == entity.Id
                && IsDeleted == entity.IsDeleted
                && IsDirty == entity.IsDirty
                && VersionNo == entity.VersionNo
                && LastModified == entity.LastModified;
        }

        public abstract Task InsertOrUpdateFromSync();
        public abstract Task DeleteFromSync();

        /// <summary>
        /// Copies only Id, IsDeleted and LastModified; VersionNo and IsDirty stay local.
        /// </summary>
        public void CopyFromSyncEntityBase(SyncEntityBase entity)
        {
            Id = entity.Id;
            IsDeleted = entity.IsDeleted;
            LastModified = entity.LastModified;
        }

        public abstract void CopyToSyncEntity(SyncEntityBase syncEntity);
        public abstract void CopyFromSyncEntity(SyncEntityBase syncEntity);

        public void CopyToSyncEntityBase(SyncEntityBase syncEntity)
        {
            syncEntity.Id = Id;
            syncEntity.IsDeleted = IsDeleted;
            syncEntity.LastModified = LastModified;
        }

        /// <summary>
        /// Returns the stored row before the update, or null for an insert or a missing row. Any
        /// exception is passed to the caller after Id and VersionNo are restored.
        /// </summary>
        public TEntityBase InsertOrUpdate(ISQLiteConnection db)
        {
            TEntityBase previousItem = null;
            var originalId = Id;
            var originalVersionNo = VersionNo;

            try
            {
                var repository = new TRepository();

                // An empty Id marks a new entity; a GUID is assigned before insert.
                if (string.IsNullOrEmpty(Id))
                {
                    Id = Guid.NewGuid().ToString();
                    repository.Add(db, (TEntityBase)this);
                }
                else
                {
                    // Get the previous item from the database.
                    previousItem = repository.GetById(Id);

                    // A matched row sets VersionNo to its version plus one, so a stored version 3
                    // becomes 4. A missing row keeps the current VersionNo and Amend still writes
                    // it.
                    if (previousItem != null)
                    {
                        // Set version no to one more than previous.
                        VersionNo = previousItem.VersionNo + 1;
                    }
                    repository.Amend(db, (TEntityBase)this);
                }
            }
            catch (Exception)
            {
                Id = originalId;
                VersionNo = originalVersionNo;
                throw;
            }

            return previousItem;
        }

        /// <summary>
        /// Returns the stored row before deletion so listeners can see the old value; exceptions
        /// are passed to the caller.
        /// </summary>
        public TEntityBase Delete(ISQLiteConnection db)
        {
            TEntityBase previousItem = null;

            try
            {
                // Get the existing item so we can return it to anyone interested in the value before it changed.
                var repository = new TRepository();

                previousItem = repository.GetById(Id);

                repository.Delete(db, (TEntityBase)this);
            }
            catch (Exception)
            {
                throw;
            }

            return previousItem;
        }
    }
}
