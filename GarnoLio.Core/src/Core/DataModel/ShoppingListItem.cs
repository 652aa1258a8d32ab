using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Sync;
using Sqlite.Core;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// One line of a shopping list; higher positions are shown first.
    /// </summary>
    [Table("ShoppingListItems")]
    public partial class ShoppingListItem : EntityBase<ShoppingListItem, ShoppingListItemRepository>
    {
        public delegate void DataUpdated(ShoppingListItem shoppingListItem, ShoppingListItem previousShoppingListItem);

        /// <summary>
        /// Raised on the UI thread when an item is saved or deleted with its event raised.
        /// </summary>
        [IgnoreDataMember]
        public static DataUpdated OnDataUpdatedEvent;

        private string shoppingListId;
        public string ShoppingListId { get => shoppingListId; set => SetProperty(ref shoppingListId, value); }

        private string name;
        public string Name
        {
            get => name;
            set
            {
                SetProperty(ref name, value);
                tokens = null;
            }
        }

        private List<RecipeScaler.Token> tokens;
        /// <summary>
        /// The name split into text and quantities, so that similar items can be summed.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public List<RecipeScaler.Token> Tokens => tokens ?? (tokens = RecipeScaler.Tokenize(Name));

        private int position;
        public int Position { get => position; set => SetProperty(ref position, value); }

        private bool isChecked;
        public bool IsChecked { get => isChecked; set => SetProperty(ref isChecked, value); }

        private DateTime? checkedDate;
        public DateTime? CheckedDate { get => checkedDate; set => SetProperty(ref checkedDate, value); }

        private string recipeId;
        /// <summary>
        /// The recipe the item was added from; null for an item typed in.
        /// </summary>
        public string RecipeId { get => recipeId; set => SetProperty(ref recipeId, value); }

        public override void CopyFrom(ShoppingListItem shoppingListItem)
        {
            base.CopyFrom(shoppingListItem);

            ShoppingListId = shoppingListItem.ShoppingListId;
            Name = shoppingListItem.Name;
            Position = shoppingListItem.Position;
            IsChecked = shoppingListItem.IsChecked;
            CheckedDate = shoppingListItem.CheckedDate;
            RecipeId = shoppingListItem.RecipeId;
        }

        public override bool ValueEquals(ShoppingListItem shoppingListItem)
        {
            return base.ValueEquals(shoppingListItem)
                && ShoppingListId == shoppingListItem.ShoppingListId
                && Name == shoppingListItem.Name
                && Position == shoppingListItem.Position
                && IsChecked == shoppingListItem.IsChecked
                && CheckedDate == shoppingListItem.CheckedDate
                && RecipeId == shoppingListItem.RecipeId;
        }

        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            var sync = (SyncShoppingListItem)syncEntity;

            CopyToSyncEntityBase(syncEntity);

            sync.ShoppingListId = ShoppingListId;
            sync.Name = Name;
            sync.Position = Position;
            sync.IsChecked = IsChecked;
            sync.CheckedDate = CheckedDate;
            sync.RecipeId = RecipeId;
        }

        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            var sync = (SyncShoppingListItem)syncEntity;

            CopyFromSyncEntityBase(syncEntity);

            ShoppingListId = sync.ShoppingListId;
            Name = sync.Name;
            Position = sync.Position;
            IsChecked = sync.IsChecked;
            CheckedDate = sync.CheckedDate;
            RecipeId = sync.RecipeId;
        }

        /// <summary>
        /// Saves an item edited by the user, who chose its category: the category is remembered
        /// for the item's name first, so the item is shown under it.
        /// </summary>
        public async Task SaveEditedShoppingListItem(ShoppingListCategory shoppingListCategory)
        {
            await ShoppingListCategoryItem.AddOrUpdateShoppingListCategoryItemForEditItem(Name, shoppingListCategory.Id);
            await SaveChanges();
        }

        public async Task SaveChanges()
        {
            await SaveAllChanges(new List<ShoppingListItem> { this }, true);
        }

        /// <summary>
        /// True when the item was added from a recipe.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public bool HasRecipeTitle => !string.IsNullOrEmpty(RecipeId);

        /// <summary>
        /// The title of the recipe the item was added from.
        /// </summary>
        [Ignore]
        [IgnoreDataMember]
        public string RecipeTitle => HasRecipeTitle ? RecipeCollection.Instance.GetRecipeTitle(RecipeId) : string.Empty;

        /// <summary>
        /// Saves changes made in the app in one transaction, each item marked dirty; a deleted item
        /// that was never synced is removed outright. A shopping list sync is queued after the
        /// commit.
        /// </summary>
        public static async Task SaveAllChanges(IEnumerable<ShoppingListItem> shoppingListItems, bool raiseDataUpdatedEvent)
        {
            var repository = new ShoppingListItemRepository();

            using (var db = repository.BeginTransaction())
            {
                foreach (var shoppingListItem in shoppingListItems)
                {
                    shoppingListItem.LastModified = repository.GetCurrentLastModified(shoppingListItem.Id);
                    shoppingListItem.IsDirty = true;

                    if (!shoppingListItem.IsDeleted || (shoppingListItem.IsDeleted && shoppingListItem.LastModified.HasValue))
                    {
                        await shoppingListItem.InsertOrUpdate(db, raiseDataUpdatedEvent);
                    }
                    else
                    {
                        await shoppingListItem.Delete(db, raiseDataUpdatedEvent);
                    }
                }

                repository.Commit(db);
            }

            SyncManager.Instance.QueueShoppingListSync(false);
        }

        /// <summary>
        /// Marks the items deleted and saves them.
        /// </summary>
        public static async Task DeleteShoppingListItems(IEnumerable<ShoppingListItem> shoppingListItems)
        {
            var itemsToDelete = new List<ShoppingListItem>(shoppingListItems);
            foreach (var shoppingListItem in itemsToDelete)
            {
                shoppingListItem.IsDeleted = true;
            }

            await SaveAllChanges(itemsToDelete, true);
        }

        public override async Task InsertOrUpdateFromSync()
        {
            var repository = new ShoppingListItemRepository();

            using (var db = repository.BeginTransaction())
            {
                await InsertOrUpdate(db, true);
                repository.Commit(db);
            }
        }

        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousVersion = InsertOrUpdate(db);

            if (raiseDataUpdatedEvent && OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnDataUpdatedEvent(this, previousVersion));
            }
        }

        public override async Task DeleteFromSync()
        {
            var repository = new ShoppingListItemRepository();

            using (var db = repository.BeginTransaction())
            {
                await Delete(db, true);
                repository.Commit(db);
            }
        }

        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousItem = Delete(db);

            if (raiseDataUpdatedEvent && OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() => OnDataUpdatedEvent(this, previousItem));
            }
        }
    }
}
