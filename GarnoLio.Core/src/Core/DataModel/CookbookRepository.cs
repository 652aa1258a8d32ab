/*
 * Stores Cookbook rows and their child CookbookItem rows in SQLite and keeps the two tables in
 * step. Each write has two forms. One opens a connection, begins a transaction, calls the overload
 * that takes a connection, and commits. That overload does the row work inside whatever
 * transaction the caller holds. Reads return cookbooks with their items attached and sorted by
 * Position, while list queries leave out the full cover photo, which GetPhoto fetches by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sqlite.Core;

namespace GarnoLio.Core.DataModel
{
    public class CookbookRepository : RepositoryBase<Cookbook, CookbookRepository>
    {
        public override void Add(Cookbook cookbook)
        {
            using (ISQLiteConnection db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                db.BeginTransaction();
                Add(db, cookbook);
                db.Commit();
            }
        }

        /// <summary>
        /// Inserts the cookbook row first, then one new item row for each entry in CookbookItems;
        /// CookbookItems must not be null, or the loop throws.
        /// </summary>
        public override void Add(ISQLiteConnection db, Cookbook cookbook)
        {
            db.Insert(cookbook);

            foreach (var cookbookItem in cookbook.CookbookItems)
            {
                InsertCookbookItem(db, cookbook, cookbookItem);
            }
        }

        public override void Amend(Cookbook cookbook)
        {
            using (ISQLiteConnection db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                db.BeginTransaction();
                Amend(db, cookbook);
                db.Commit();
            }
        }

        /// <summary>
        /// Rewrites the child rows wholesale instead of diffing them. The old items are read into a
        /// list before any are deleted, then fresh copies of the current items are inserted, so the
        /// stored rows match the in-memory collection.
        /// </summary>
        public override void Amend(ISQLiteConnection db, Cookbook cookbook)
        {
            // Delete all current cookbook items and insert a new set.
            db.InsertOrReplace(cookbook);

            // Get all cookbookitems associated with the cookbook.
            var oldCookbookItems = db.Table<CookbookItem>().Where(rc => rc.CookbookId == cookbook.Id).ToList();

            var cookbookItems = cookbook.CookbookItems;

            // Delete all existing items.
            foreach (var cookbookItemToDelete in oldCookbookItems)
                db.Delete(cookbookItemToDelete);

            // Add all new items.
            foreach (var cookbookItem in cookbookItems)
            {
                InsertCookbookItem(db, cookbook, cookbookItem);
            }
        }

        /// <summary>
        /// Inserts a new object, not the one passed in, copying only Position, ItemType, RecipeId
        /// and Title. CookbookId comes from the cookbook, so cookbook.Id must already be set, and
        /// the item's own CookbookId is ignored.
        /// </summary>
        private static void InsertCookbookItem(ISQLiteConnection db, Cookbook cookbook, CookbookItem item)
        {
            var cookbookItem = new CookbookItem()
            {
                CookbookId = cookbook.Id,
                Position = item.Position,
                ItemType = item.ItemType,
                RecipeId = item.RecipeId,
                Title = item.Title
            };

            db.Insert(cookbookItem);
        }

        public override void Delete(Cookbook cookbook)
        {
            using (ISQLiteConnection db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                db.BeginTransaction();
                Delete(db, cookbook);
                db.Commit();
            }
        }

        /// <summary>
        /// Removes the cookbook row and then every item row whose CookbookId matches; the matching
        /// items are listed before any deletion begins.
        /// </summary>
        public override void Delete(ISQLiteConnection db, Cookbook cookbook)
        {
            db.Delete(cookbook);

            // Get all cookbookitems associated with the cookbook.
            var cookbookItems = db.Table<CookbookItem>().Where(rc => rc.CookbookId == cookbook.Id).ToList();

            foreach (var cookbookItem in cookbookItems)
                db.Delete(cookbookItem);
        }

        /// <summary>
        /// An empty condition adds no where clause, so deleted and dirty cookbooks are all
        /// returned.
        /// </summary>
        public override List<Cookbook> GetAllForSync()
        {
            return GetAllWithoutPhoto(string.Empty);
        }

        public override List<Cookbook> GetAllExceptDeleted()
        {
            return GetAllWithoutPhoto("where IsDeleted = 0");
        }

        public override List<Cookbook> GetAllDirty()
        {
            return GetAllWithoutPhoto("where IsDirty = 1");
        }

        /// <summary>
        /// whereCondition is appended verbatim after the table name, so it must include the where
        /// keyword; null or empty means no filter.
        /// </summary>
        public List<Cookbook> GetAllWithoutPhoto(string whereCondition)
        {
            using (ISQLiteConnection db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                // The column list names CoverPagePhotoThumbnail but not the full cover page photo,
                // which keeps that blob out of list queries. A new Cookbook column must be added
                // here too, or it comes back with its default value.
                string sql = "select Id, IsDeleted, IsDirty, VersionNo, LastModified, Name, PageWidthInches, PageHeightInches, PageOrientation," +
                        " PageMarginSize, Font, TextSize, TextColour, SecondaryTextColour, IngredientsDirectionsLayout, PhotoSize, PhotoPosition, IngredientsFontWeight," +
                        " HasCoverPage, CoverPageLayout, CoverPagePhotoThumbnail, CoverPageTitle, CoverPageSubtitle, CoverPageTextColour, CoverPageBackgroundColour, TableOfContentsLayout," +
                        " PageNumbers, IncludeCourses, IncludeCategories, IncludeCollections, IncludeSource, IncludeRating, IncludeNotes, IncludeNutrition, IncludeMainPhoto, IncludeAdditionalPhotos" +
                        " from Cookbooks";

                if (!String.IsNullOrEmpty(whereCondition))
                    sql += $" {whereCondition}";

                var cookbooks = new List<Cookbook>(db.Query<Cookbook>(sql));

                AddCookbookEntities(db, cookbooks);

                return cookbooks;
            }
        }

        // Generic method that handles queries based purely on cookbook info.
        public override List<Cookbook> GetAll(System.Linq.Expressions.Expression<Func<Cookbook, bool>> predicate)
        {
            // The List constructor enumerates the query at once, which must happen before the
            // using block disposes the connection.
            using (ISQLiteConnection db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                // Get all matching cookbooks.
                var cookbooks = new List<Cookbook>(db.Table<Cookbook>().Where(predicate));

                AddCookbookEntities(db, cookbooks);

                return cookbooks;
            }
        }

        /// <summary>
        /// Reads the whole CookbookItem table in one query, even when only a few cookbooks are
        /// passed, and groups the rows by CookbookId. Each cookbook with items gets a new
        /// collection sorted by Position, so positions 3, 1, 2 become 1, 2, 3. A cookbook without
        /// items keeps its existing CookbookItems, and an empty list skips the query.
        /// </summary>
        public void AddCookbookEntities(ISQLiteConnection db, List<Cookbook> cookbooks)
        {
            if (cookbooks.Any())
            {
                // Pre-load the cookbook items.
                var allCookbookItems = new List<CookbookItem>(db.Table<CookbookItem>());

                // Turn into a dictionary so can look up by cookbookId.
                var cookbookItemDictionary = allCookbookItems.GroupBy(rc => rc.CookbookId).ToDictionary(grc => grc.Key, grc => grc.ToList());

                foreach (var cookbook in cookbooks)
                {
                    // Check if we loaded any data, shouldn't expect there to always be cookbook items for each cookbook.
                    if (cookbookItemDictionary.ContainsKey(cookbook.Id))
                    {
                        // Load all the cookbook items and add them to the cookbook in their correct order.
                        cookbook.CookbookItems = new System.Collections.ObjectModel.ObservableCollection<CookbookItem>(cookbookItemDictionary[cookbook.Id].OrderBy(cbi => cbi.Position));
                    }
                }
            }
        }

        public override Cookbook GetByPK(Object pk)
        {
            using (ISQLiteConnection db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                var cookbook = db.Find<Cookbook>(pk);

                // When no row has this key, the null result is returned without loading any items.
                if (cookbook != null)
                {
                    // Load all the cookbook items and add them to the cookbook in their correct order.
                    cookbook.CookbookItems = new System.Collections.ObjectModel.ObservableCollection<CookbookItem>(db.Table<CookbookItem>().Where(rc => rc.CookbookId == cookbook.Id).OrderBy(cbi => cbi.Position));
                }

                return cookbook;
            }
        }

        /// <summary>
        /// Fetches the full cover photo that list queries skip, binding id to the ? placeholder and
        /// returning that single column for the matching row.
        /// </summary>
        public byte[] GetPhoto(string id)
        {
            using (ISQLiteConnection db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                return db.ExecuteScalar<byte[]>("select coverpagephoto from Cookbooks where Id=?;", id);
            }
        }
    }
}
