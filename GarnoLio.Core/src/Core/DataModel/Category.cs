/*
 * Stores a named category through a CategoryRepository transaction and copies it to and from a
 * sync entity. User changes go through SaveChanges. It stamps the stored LastModified, marks the
 * row dirty, inserts, updates or deletes it, commits, then queues a category sync. Sync-side
 * changes use InsertOrUpdateFromSync or DeleteFromSync, which pass false as the event flag and
 * queue no sync. Both paths end in the InsertOrUpdate or Delete overloads, which notify the static
 * OnDataUpdatedEvent handler on the UI dispatcher. The edit helpers save or delete first and then
 * update recipe references through RecipeCollection.Instance.
 */
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using GarnoLio.Core.Sync;
using Sqlite.Core;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    [Table("Categories")]
    public class Category : EntityBase<Category, CategoryRepository>
    {
        /// <summary>
        /// A single static handler shared by all categories, invoked after every insert, update or
        /// delete made through the overloads below.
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

        public override void CopyFrom(Category category)
        {
            base.CopyFrom(category);

            Name = category.Name;
        }

        public override bool ValueEquals(Category category)
        {
            return base.ValueEquals(category) && Name == category.Name;
        }

        public override void CopyToSyncEntity(SyncEntityBase syncEntity)
        {
            // This cast throws InvalidCastException if the entity passed in is not a SyncCategory.
            var sync = (SyncCategory)syncEntity;

            CopyToSyncEntityBase(syncEntity);

            sync.Name = Name;
        }

        public override void CopyFromSyncEntity(SyncEntityBase syncEntity)
        {
            var sync = (SyncCategory)syncEntity;

            CopyFromSyncEntityBase(syncEntity);

            Name = sync.Name;
        }

        public static async Task AddNew(string name)
        {
            var newCategory = new Category()
            {
                Name = name
            };

            await newCategory.SaveChanges();
        }

        public async Task DeleteCategory()
        {
            IsDeleted = true;

            await SaveChanges();
        }

        /// <summary>
        /// The category is committed before recipes are re-pointed from originalCategory to this
        /// one. That way the recipe update sees the saved state.
        /// </summary>
        public async Task SaveCategoryFromEdit(Category originalCategory)
        {
            await SaveChanges();

            await RecipeCollection.Instance.UpdateRecipeCategories(originalCategory, this);
        }

        /// <summary>
        /// This flags the category deleted and saves it, then strips it from recipes.
        /// </summary>
        public async Task DeleteCategoryFromEdit()
        {
            await DeleteCategory();

            await RecipeCollection.Instance.RemoveRecipeCategories(this);
        }

        public async Task SaveChanges()
        {
            var repository = new CategoryRepository();

            using (var db = repository.BeginTransaction())
            {
                // The stored LastModified for this Id replaces the in-memory value. That makes the
                // check below depend on what the database holds, not on the object.
                LastModified = repository.GetCurrentLastModified(this.Id);
                IsDirty = true;

                // Take a deleted category: if its stored LastModified is null, the row is removed
                // outright. If it has a value, the row is kept with IsDeleted and IsDirty set.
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
            // The sync is queued only after the transaction is committed and disposed.
            SyncManager.Instance.QueueCategorySync(false);
        }

        public override async Task InsertOrUpdateFromSync()
        {
            var repository = new CategoryRepository();

            using (var db = repository.BeginTransaction())
            {
                await InsertOrUpdate(db, false);

                repository.Commit(db);
            }
        }

        /// <summary>
        /// The base InsertOrUpdate runs inside the caller's transaction. Its result goes to the
        /// handler along with the flag, which is true from SaveChanges and false from sync.
        /// </summary>
        public async Task InsertOrUpdate(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousVersion = InsertOrUpdate(db);

            if (Category.OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    Category.OnDataUpdatedEvent.Invoke(this, previousVersion, raiseDataUpdatedEvent);
                });
            }
        }

        public override async Task DeleteFromSync()
        {
            var repository = new CategoryRepository();

            using (var db = repository.BeginTransaction())
            {
                await Delete(db, false);

                repository.Commit(db);
            }
        }

        /// <summary>
        /// This mirrors InsertOrUpdate, passing the result of the base Delete to the handler.
        /// </summary>
        public async Task Delete(ISQLiteConnection db, bool raiseDataUpdatedEvent)
        {
            var previousItem = Delete(db);

            if (Category.OnDataUpdatedEvent != null)
            {
                await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
                {
                    Category.OnDataUpdatedEvent.Invoke(this, previousItem, raiseDataUpdatedEvent);
                });
            }
        }

        /// <summary>
        /// The third argument tells the handler whether the change came from a local save (true) or
        /// from sync (false).
        /// </summary>
        public delegate void DataUpdated(Category category, Category previousCategory, bool raiseCollectionUpdatedEvent);
    }

    public class CategoryRepository : RepositoryBase<Category, CategoryRepository>
    {

    }
}
