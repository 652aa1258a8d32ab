/*
 * Stores a remembered shopping-list item name and the category it belongs to in the
 * ShoppingListCategoryItems table, and copies it to and from a sync entity. The static AddOrUpdate
 * and Delete helpers look up an entry by exact name through
 * ShoppingListCategoryItemCollection.Instance, change it and call SaveChanges. SaveChanges writes
 * inside a repository transaction and can then queue a shopping-list sync. Changes that arrive
 * from sync use InsertOrUpdateFromSync and DeleteFromSync instead. Writes made through
 * InsertOrUpdate(db, bool) or Delete(db, bool) report the new and previous version to
 * OnDataUpdatedEvent on the UI thread whenever a handler is set.
 */
using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Sync;
using Sqlite.Core;

namespace GarnoLio.Core.DataModel
{
    [Table("ShoppingListCategoryItems")]
    public class ShoppingListCategoryItem : EntityBase<ShoppingListCategoryItem, ShoppingListCategoryItemRepository>
    {
        /// <summary>
        /// Static handler shared by all instances and left out of serialization; InsertOrUpdate(db,
        /// bool) and Delete(db, bool) call it only when it is not null.
        /// </summary>
        [IgnoreDataMember]
        public static DataUpdated OnDataUpdatedEvent;

        private bool isHidden;
        private string name;
        private string shoppingListCategoryId;
        private bool isUserItem;
        private int usedCount;

        public bool IsHidden
        {
            get { return isHidden; }
            set { SetProperty(ref isHidden, value, nameof(IsHidden)); }
        }

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value, nameof(Name)); }
        }

        public string ShoppingListCategoryId
        {
            get { return shoppingListCategoryId; }
            set { SetProperty(ref shoppingListCategoryId, value, nameof(ShoppingListCategoryId)); }
        }

        public bool IsUserItem
        {
            get { return isUserItem; }
            set { SetProperty(ref isUserItem, value, nameof(IsUserItem)); }
        }

        public int UsedCount
        {
            get { return usedCount; }
            set { SetProperty(ref usedCount, value, nameof(UsedCount)); }
        }

        /// <summary>
        /// Copies the base fields first, then the five item fields; each assignment goes through
        /// its property, so SetProperty runs for every field.
        /// </summary>
        public override void CopyFrom(ShoppingListCategoryItem shoppingListCategoryItem)
        {
            base.CopyFrom(shoppingListCategoryItem);
            IsHidden = shoppingListCategoryItem.IsHidden;
            Name = shoppingListCategoryItem.Name;
            ShoppingListCategoryId = shoppingListCategoryItem.ShoppingListCategoryId;
            IsUserItem = shoppingListCategoryItem.IsUserItem;
            UsedCount = shoppingListCategoryItem.UsedCount;
        }

        /// <summary>
        /// True only when the base fields and all five item fields match; the strings use ordinary
        /// string equality, so two nulls count as equal.
        /// </summary>
        public override bool ValueEquals(ShoppingListCategoryItem shoppingListCategoryItem)
        {
            return base.ValueEquals(shoppingListCategoryItem)
                   && IsHidden == shoppingListCategoryItem.IsHidden
                   && Name == shoppingListCategoryItem.Name
                   && ShoppingListCategoryId == shoppingListCategoryItem.ShoppingListCategoryId
                   && IsUserItem == shoppingListCategoryItem.IsUserItem
                   && UsedCount == shoppingListCategoryItem.UsedCount;
        }

        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            // The cast throws InvalidCastException for any other sync entity type, before the base
            // fields are copied.
            var syncShoppingListCategoryItem = (SyncShoppingListCategoryItem)syncEntity;
            base.CopyToSyncEntityBase(syncEntity);
            syncShoppingListCategoryItem.IsHidden = IsHidden;
            syncShoppingListCategoryItem.Name = Name;
            syncShoppingListCategoryItem.ShoppingListCategoryId = ShoppingListCategoryId;
            syncShoppingListCategoryItem.IsUserItem = IsUserItem;
            syncShoppingListCategoryItem.UsedCount = UsedCount;
        }

        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            var syncShoppingListCategoryItem = (SyncShoppingListCategoryItem)syncEntity;
            base.CopyFromSyncEntityBase(syncEntity);
            IsHidden = syncShoppingListCategoryItem.IsHidden;
            Name = syncShoppingListCategoryItem.Name;
            ShoppingListCategoryId = syncShoppingListCategoryItem.ShoppingListCategoryId;
            IsUserItem = syncShoppingListCategoryItem.IsUserItem;
            UsedCount = syncShoppingListCategoryItem.UsedCount;
        }

        /// <summary>
        /// Handler arguments are the written item, the previous version returned by the base write,
        /// and whether the handler should raise its collection-updated event.
        /// </summary>
        public delegate void DataUpdated(ShoppingListCategoryItem shoppingListCategoryItem, ShoppingListCategoryItem previousShoppingListCategoryItem, bool raiseCollectionUpdatedEvent);

        /// <summary>
        /// The lookup uses the full typed name, but a new entry stores the name with its leading
        /// numeric token removed and takes the category nearest to the full name. In both cases the
        /// entry becomes a user item, UsedCount rises by one (0 to 1 for a new entry), and it is
        /// saved without queuing a sync.
        /// </summary>
        public static async Task AddOrUpdateShoppingListCategoryItemForNewItem(string name)
        {
            var shoppingListCategoryItem = ShoppingListCategoryItemCollection.Instance.GetExactShoppingListCategoryItemByName(name);
            if (shoppingListCategoryItem == null)
            {
                shoppingListCategoryItem = new ShoppingListCategoryItem
                {
                    Name = ShoppingListCategoryItemCollection.RemoveLeadingNumericToken(name),
                    ShoppingListCategoryId = ShoppingListCategoryItemCollection.Instance.GetNearestShoppingListCategoryByName(name).Id
                };
            }
            shoppingListCategoryItem.IsUserItem = true;
            shoppingListCategoryItem.UsedCount++;
            await shoppingListCategoryItem.SaveChanges(false);
        }

        /// <summary>
        /// Works like the new-item path, except that the caller's category id replaces the category
        /// of an existing entry as well as a new one.
        /// </summary>
        public static async Task AddOrUpdateShoppingListCategoryItemForEditItem(string name, string shoppingListCategoryId)
        {
            var shoppingListCategoryItem = ShoppingListCategoryItemCollection.Instance.GetExactShoppingListCategoryItemByName(name);
            if (shoppingListCategoryItem == null)
            {
                shoppingListCategoryItem = new ShoppingListCategoryItem
                {
                    Name = ShoppingListCategoryItemCollection.RemoveLeadingNumericToken(name),
                };
            }
            shoppingListCategoryItem.ShoppingListCategoryId = shoppingListCategoryId;
            shoppingListCategoryItem.IsUserItem = true;
            shoppingListCategoryItem.UsedCount++;
            await shoppingListCategoryItem.SaveChanges(false);
        }

        /// <summary>
        /// Moves an entry to a category after a reorder without marking it as a user item or
        /// changing UsedCount.
        /// </summary>
        public static async Task AddOrUpdateShoppingListCategoryItemForReorder(string name, string shoppingListCategoryId)
        {
            var shoppingListCategoryItem = ShoppingListCategoryItemCollection.Instance.GetExactShoppingListCategoryItemByName(name);
            if (shoppingListCategoryItem == null)
            {
                shoppingListCategoryItem = new ShoppingListCategoryItem
                {
                    Name = ShoppingListCategoryItemCollection.RemoveLeadingNumericToken(name),
                };
            }
            // Writes the backing field, so SetProperty is not called for this change; SaveChanges
            // below still persists the value.
            shoppingListCategoryItem.shoppingListCategoryId = shoppingListCategoryId;
            await shoppingListCategoryItem.SaveChanges(false);
        }

        /// <summary>
        /// Hides the matching entry instead of deleting its row; a name with no exact match does
        /// nothing.
        /// </summary>
        public static async Task DeleteShoppingListCategoryItemFromAutoSuggestBox(string name)
        {
            var shoppingListCategoryItem = ShoppingListCategoryItemCollection.Instance.GetExactShoppingListCategoryItemByName(name);
            if (shoppingListCategoryItem != null)
            {
                await shoppingListCategoryItem.HideShoppingListCategoryItem();
            }
        }

        private async Task HideShoppingListCategoryItem()
        {
            IsHidden = true;
            // Passing true queues a shopping-list sync after the save, which the AddOrUpdate
            // helpers do not do.
            await SaveChanges(true);
        }

        public async Task SaveChanges(bool syncShoppingListAfterUpdate)
        {
            var repository = new ShoppingListCategoryItemRepository();
            using (var db = repository.BeginTransaction())
            {
                // LastModified is reloaded from the stored row for this Id before the write, and
                // the item is marked dirty.
                LastModified = repository.GetCurrentLastModified(Id);
                IsDirty = true;
                // The condition reduces to "not deleted, or LastModified has a value". A deleted
                // item with a stored LastModified is upserted and keeps its deleted flag, while a
                // deleted item whose LastModified came back null is removed.
                if (!IsDeleted || (IsDeleted && LastModified.HasValue))
                {
                    await InsertOrUpdate(db, true);
                }
                else
                {
                    await Delete(db, true);
                }
                // The commit follows the write and its awaited UI dispatch, so handlers are
                // notified before the transaction is committed.
                repository.Commit(db);
            }
            if (syncShoppingListAfterUpdate)
            {
                // The sync is queued only after the transaction has been committed and disposed.
                SyncManager.Instance.QueueShoppingListSync(false);
            }
        }

        /// <summary>
        /// Unlike SaveChanges, this keeps LastModified and IsDirty as received and passes false, so
        /// handlers do not raise their collection-updated event.
        /// </summary>
        public override async Task InsertOrUpdateFromSync()
        {
            var repository = new ShoppingListCategoryItemRepository();
            using (var db = repository.BeginTransaction())
            {
                await InsertOrUpdate(db, false);
                repository.Commit(db);
            }
        }

        /// <summary>
        /// Calls the base InsertOrUpdate(db) to write the row and get the previous version, then
        /// runs the handler on the UI thread and awaits it. The flag is only passed through as
        /// raiseCollectionUpdatedEvent, so handlers run even when it is false.
        /// </summary>
        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousVersion = InsertOrUpdate(db);
            if (OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    OnDataUpdatedEvent.Invoke(this, previousVersion, raiseDataUpdatedEvent);
                });
            }
        }

        /// <summary>
        /// Removes the row for a sync deletion in its own transaction and passes false, as
        /// InsertOrUpdateFromSync does.
        /// </summary>
        public override async Task DeleteFromSync()
        {
            var repository = new ShoppingListCategoryItemRepository();
            using (var db = repository.BeginTransaction())
            {
                await Delete(db, false);
                repository.Commit(db);
            }
        }

        /// <summary>
        /// Follows the same pattern as InsertOrUpdate: the base Delete(db) returns the previous
        /// item, which goes to the handler together with this instance.
        /// </summary>
        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousItem = Delete(db);
            if (OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    OnDataUpdatedEvent.Invoke(this, previousItem, raiseDataUpdatedEvent);
                });
            }
        }
    }
}
