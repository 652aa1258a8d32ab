/*
 * Stores recipes in SQLite along with four child tables for courses, categories, collections and
 * linked recipes, each row tied to its recipe by RecipeId. Each public Add, Amend and Delete opens
 * its own connection and transaction, then hands off to an overload that takes an open connection.
 * That overload can also run inside a transaction the caller controls. Loading a recipe fills its
 * Courses, Categories, Collections and LinkedRecipeIds lists from the child tables and folds the
 * single Course column into Courses. The bulk reads leave out photo bytes; GetPhoto and
 * GetAdditionalPhotos fetch blobs only when asked.
 */
using Sqlite.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Implements the base repository's operations for Recipe; every connection comes from
    /// ServiceLocator's factory, opened on the inherited databasePath.
    /// </summary>
    public class RecipeRepository : RepositoryBase<Recipe, RecipeRepository>
    {
        public RecipeRepository() : base()
        {

        }

        /// <summary>
        /// Passes the path through to the base; the parameterless constructor leaves the path to
        /// the base class.
        /// </summary>
        public RecipeRepository(string databasePath) : base(databasePath)
        {

        }

        public override void Add(Recipe recipe)
        {
            // The connection lives only for this call, and Commit is reached only if the inner Add
            // returns without throwing.
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                db.BeginTransaction();

                Add(db, recipe);

                db.Commit();
            }
        }

        /// <summary>
        /// Writes the recipe row, then one child row per list entry, each carrying recipe.Id; the
        /// caller owns the connection and any transaction. All four lists are enumerated, so none
        /// may be null, and a name repeated in a list becomes repeated rows.
        /// </summary>
        public override void Add(ISQLiteConnection db, Recipe recipe)
        {
            db.Insert(recipe);

            foreach (var course in recipe.Courses)
            {
                var recipeCourse = new RecipeCourse() { RecipeId = recipe.Id, Name = course };
                db.Insert(recipeCourse);
            }

            foreach (var category in recipe.Categories)
            {
                var recipeCategory = new RecipeCategory() { RecipeId = recipe.Id, Name = category };
                db.Insert(recipeCategory);
            }

            foreach (var collection in recipe.Collections)
            {
                var recipeCollection = new RecipeCollectionEntity() { RecipeId = recipe.Id, Name = collection };
                db.Insert(recipeCollection);
            }

            foreach (var linkedRecipeId in recipe.LinkedRecipeIds)
            {
                var linkedRecipe = new LinkedRecipe() { RecipeId = recipe.Id, LinkedRecipeId = linkedRecipeId };
                db.Insert(linkedRecipe);
            }
        }

        public override void Amend(Recipe recipe)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                db.BeginTransaction();

                Amend(db, recipe);

                db.Commit();
            }
        }
        /// <summary>
        /// Brings stored child rows in line with the recipe's lists rather than rewriting them all,
        /// so rows that still match keep their identity.
        /// </summary>
        public override void Amend(ISQLiteConnection db, Recipe recipe)
        {
            db.InsertOrReplace(recipe);

            // Stored rows are materialised with ToList before the lazy difference queries run, so
            // deletes in the loop below don't disturb them. Example: stored Soup and Main, new
            // Courses Main and Dessert; the Soup row is deleted, Dessert inserted, Main untouched.
            // Matching uses default string equality, so a change of letter case alone deletes the
            // old row and inserts a new one.
            List<RecipeCourse> existingRecipeCourses = db.Table<RecipeCourse>().Where(rc => rc.RecipeId == recipe.Id).ToList();
            IEnumerable<RecipeCourse> coursesToBeDeleted = existingRecipeCourses.Where(rc => !recipe.Courses.Contains(rc.Name));
            IEnumerable<string> coursesToBeAdded = recipe.Courses.Where(c => !existingRecipeCourses.Select(rc => rc.Name).Contains(c));

            foreach (var recipeReference in coursesToBeDeleted)
            {
                db.Delete(recipeReference);
            }

            foreach (var course in coursesToBeAdded)
            {
                var recipeCourse = new RecipeCourse() { RecipeId = recipe.Id, Name = course };
                db.Insert(recipeCourse);
            }

            // Same set reconciliation as courses, applied to categories.
            List<RecipeCategory> existingRecipeCategories = db.Table<RecipeCategory>().Where(rc => rc.RecipeId == recipe.Id).ToList();
            IEnumerable<RecipeCategory> categoryRefsToBeDeleted = existingRecipeCategories.Where(rc => !recipe.Categories.Contains(rc.Name));
            IEnumerable<string> categoriesToBeAdded = recipe.Categories.Where(c => !existingRecipeCategories.Select(rc => rc.Name).Contains(c));

            foreach (var recipeReference in categoryRefsToBeDeleted)
            {
                db.Delete(recipeReference);
            }

            foreach (var category in categoriesToBeAdded)
            {
                var recipeCategory = new RecipeCategory() { RecipeId = recipe.Id, Name = category };
                db.Insert(recipeCategory);
            }

            // Same set reconciliation again, applied to collections.
            List<RecipeCollectionEntity> existingRecipeCollections = db.Table<RecipeCollectionEntity>().Where(rc => rc.RecipeId == recipe.Id).ToList();
            IEnumerable<RecipeCollectionEntity> collectionRefsToBeDeleted = existingRecipeCollections.Where(rc => !recipe.Collections.Contains(rc.Name));
            IEnumerable<string> collectionsToBeAdded = recipe.Collections.Where(c => !existingRecipeCollections.Select(rc => rc.Name).Contains(c));

            foreach (var recipeReference in collectionRefsToBeDeleted)
            {
                db.Delete(recipeReference);
            }

            foreach (var collection in collectionsToBeAdded)
            {
                var recipeCollection = new RecipeCollectionEntity() { RecipeId = recipe.Id, Name = collection };
                db.Insert(recipeCollection);
            }

            // Linked recipes keep an order, read back by row Id, so the list is compared whole
            // rather than as a set.
            List<LinkedRecipe> existingLinkedRecipes = db.Table<LinkedRecipe>().Where(lr => lr.RecipeId == recipe.Id).OrderBy(lr => lr.Id).ToList();

            // Any difference in content or order rewrites everything. Example: stored A, B and new
            // B, A are not SequenceEqual, so both rows are deleted and B then A are inserted.
            if (!recipe.LinkedRecipeIds.SequenceEqual(existingLinkedRecipes.Select(lr => lr.LinkedRecipeId)))
            {
                foreach (var linkedRecipe in existingLinkedRecipes)
                {
                    db.Delete(linkedRecipe);
                }

                foreach (var linkedRecipeId in recipe.LinkedRecipeIds)
                {
                    var linkedRecipe = new LinkedRecipe() { RecipeId = recipe.Id, LinkedRecipeId = linkedRecipeId };
                    db.Insert(linkedRecipe);
                }
            }
        }

        public override void Delete(Recipe recipe)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                db.BeginTransaction();

                Delete(db, recipe);

                db.Commit();
            }
        }

        /// <summary>
        /// Removes the recipe row, then every child row with its Id; recipe.Id is still read from
        /// the in-memory object after its row is gone.
        /// </summary>
        public override void Delete(ISQLiteConnection db, Recipe recipe)
        {
            db.Delete(recipe);

            // Each child set is listed with ToList before deleting, so the loop never iterates a
            // live query while rows disappear.
            var coursesToDelete = db.Table<RecipeCourse>().Where(rc => rc.RecipeId == recipe.Id).ToList();
            foreach (var recipeReference in coursesToDelete)
            {
                db.Delete(recipeReference);
            }

            var categoryRefsToDelete = db.Table<RecipeCategory>().Where(rc => rc.RecipeId == recipe.Id).ToList();
            foreach (var recipeReference in categoryRefsToDelete)
            {
                db.Delete(recipeReference);
            }

            var collectionRefsToDelete = db.Table<RecipeCollectionEntity>().Where(rc => rc.RecipeId == recipe.Id).ToList();
            foreach (var recipeReference in collectionRefsToDelete)
            {
                db.Delete(recipeReference);
            }

            var existingLinkedRecipes = db.Table<LinkedRecipe>().Where(lr => lr.RecipeId == recipe.Id).ToList();
            foreach (var linkedRecipe in existingLinkedRecipes)
            {
                db.Delete(linkedRecipe);
            }
        }

        /// <summary>
        /// Reads every column of the whole Recipe table, photos included, plus the child lists.
        /// </summary>
        public List<Recipe> GetAllForBackupRestore()
        {
            return GetAll(r => true);
        }

        /// <summary>
        /// No filter, so rows flagged IsDeleted are returned too.
        /// </summary>
        public override List<Recipe> GetAllForSync()
        {
            return GetAllWithoutPhoto(string.Empty);
        }

        public override List<Recipe> GetAllExceptDeleted()
        {
            return GetAllWithoutPhoto("where IsDeleted = 0");
        }

        public override List<Recipe> GetAllDirty()
        {
            return GetAllWithoutPhoto("where IsDirty = 1");
        }

        /// <summary>
        /// whereCondition is appended to the SQL as raw text, so it must be a complete clause
        /// beginning with "where"; null or empty means no filter.
        /// </summary>
        public List<Recipe> GetAllWithoutPhoto(string whereCondition)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                // Photo and Photo1 to Photo9 are not selected and stay at their defaults. HasPhoto
                // is derived instead: a null Photo gives length null, so 0; an empty blob gives
                // length 0, which is not null, so 1.
                var sql = "select Id, IsDeleted, IsDirty, VersionNo, LastModified, Title, Course, Source, ServingSize, PreparationTime, CookingTime, Ingredients, Directions, Notes, Rating, IsFavourite, length(Photo) is not null as HasPhoto, ShareId, NutServingSize, NutCalories, NutTotalFat, NutSaturatedFat, NutCholesterol, NutSodium, NutTotalCarbohydrate, NutDietaryFiber, NutSugars, NutProtein, AddedDate from Recipes";

                if (!string.IsNullOrEmpty(whereCondition))
                {
                    sql += $" {whereCondition}";
                }

                var recipes = new List<Recipe>(db.Query<Recipe>(sql));
                this.AddRecipeEntities(db, recipes);
                return recipes;
            }
        }

        /// <summary>
        /// Loads every row of the Recipe table with all columns, then attaches the child lists.
        /// </summary>
        public override List<Recipe> GetAll(System.Linq.Expressions.Expression<Func<Recipe, bool>> predicate)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                var recipes = new List<Recipe>(db.Table<Recipe>());
                this.AddRecipeEntities(db, recipes);
                return recipes;
            }
        }

        public void AddRecipeEntities(ISQLiteConnection db, List<Recipe> recipes)
        {
            // An empty list returns at once, without touching the child tables.
            if(recipes.Any())
            {
                // Each child table is read in full once, not only the rows for these recipes, and
                // grouped by RecipeId. That costs four whole-table reads for any batch size
                // instead of four queries per recipe.
                var recipeCoursesLookup = new List<RecipeCourse>(db.Table<RecipeCourse>()).GroupBy(rc => rc.RecipeId).ToDictionary(grc => grc.Key, grc => grc.ToList());
                var recipeCategoriesLookup = new List<RecipeCategory>(db.Table<RecipeCategory>()).GroupBy(rc => rc.RecipeId).ToDictionary(grc => grc.Key, grc => grc.ToList());
                var recipeCollectionsLookup = new List<RecipeCollectionEntity>(db.Table<RecipeCollectionEntity>()).GroupBy(rc => rc.RecipeId).ToDictionary(grc => grc.Key, grc => grc.ToList());
                var linkedRecipesLookup = new List<LinkedRecipe>(db.Table<LinkedRecipe>()).GroupBy(lr => lr.RecipeId).ToDictionary(glr => glr.Key, glr => glr.ToList());

                foreach (var recipe in recipes)
                {
                    // A recipe with no rows in a child table keeps whatever list its instance
                    // already held.
                    if(recipeCoursesLookup.ContainsKey(recipe.Id))
                    {
                        // Names are sorted in current culture, ignoring case, so stored row order
                        // is not kept.
                        recipe.Courses = recipeCoursesLookup[recipe.Id].Select(rc => rc.Name).OrderBy(rc => rc, StringComparer.CurrentCultureIgnoreCase).ToList();
                    }

                    // The single Course value is appended after the sort, so it comes last, then
                    // cleared. A later Amend stores Course as empty, and because the name is in
                    // Courses but has no row, inserts it as a RecipeCourse row. Example: rows Soup
                    // plus Course "Main" load as Courses Soup, Main with Course empty.
                    if(!string.IsNullOrEmpty(recipe.Course))
                    {
                        recipe.Courses.Add(recipe.Course);
                        recipe.Course = string.Empty;
                    }

                    if(recipeCategoriesLookup.ContainsKey(recipe.Id))
                    {
                        recipe.Categories = recipeCategoriesLookup[recipe.Id].Select(rc => rc.Name).OrderBy(rc => rc, StringComparer.CurrentCultureIgnoreCase).ToList();
                    }

                    if(recipeCollectionsLookup.ContainsKey(recipe.Id))
                    {
                        recipe.Collections = recipeCollectionsLookup[recipe.Id].Select(rc => rc.Name).OrderBy(rc => rc, StringComparer.CurrentCultureIgnoreCase).ToList();
                    }

                    if(linkedRecipesLookup.ContainsKey(recipe.Id))
                    {
                        // Ordered by row Id rather than by name, matching the order Amend compares
                        // against.
                        recipe.LinkedRecipeIds = linkedRecipesLookup[recipe.Id].OrderBy(lr => lr.Id).Select(rc => rc.LinkedRecipeId).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Loads one recipe with per-recipe child queries. Unlike the bulk path, each list is
        /// always assigned, and is empty when no rows match. A null from Find is returned without
        /// further queries.
        /// </summary>
        public override Recipe GetByPK(object pk)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                Recipe recipe = db.Find<Recipe>(pk);

                if (recipe != null)
                {
                    recipe.Courses = db.Table<RecipeCourse>().Where(rc => rc.RecipeId == recipe.Id).Select(rc => rc.Name).OrderBy(rc => rc, StringComparer.CurrentCultureIgnoreCase).ToList();

                    if (!string.IsNullOrEmpty(recipe.Course))
                    {
                        recipe.Courses.Add(recipe.Course);
                        recipe.Course = string.Empty;
                    }

                    recipe.Categories = db.Table<RecipeCategory>().Where(rc => rc.RecipeId == recipe.Id).Select(rc => rc.Name).OrderBy(rc => rc, StringComparer.CurrentCultureIgnoreCase).ToList();
                    recipe.Collections = db.Table<RecipeCollectionEntity>().Where(rc => rc.RecipeId == recipe.Id).Select(rc => rc.Name).OrderBy(rc => rc, StringComparer.CurrentCultureIgnoreCase).ToList();
                    recipe.LinkedRecipeIds = db.Table<LinkedRecipe>().Where(lr => lr.RecipeId == recipe.Id).OrderBy(lr => lr.Id).Select(rc => rc.LinkedRecipeId).ToList();
                }

                return recipe;
            }
        }

        public byte[] GetPhoto(string id)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                // Reads only the main Photo column for that Id, with the id bound as a parameter.
                var photo = db.ExecuteScalar<byte[]>("select photo from Recipes where Id=?;", id);
                return photo;
            }
        }

        /// <summary>
        /// The stored photos after the main one, Photo1 to Photo9, with null for an empty slot
        /// (all null when the id matches no row).
        /// </summary>
        public byte[][] GetAdditionalPhotos(string id)
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(databasePath))
            {
                // Selects only Id and the nine extra photo columns, so text fields and the main
                // Photo stay unloaded on this Recipe instance.
                var recipe = db.Query<Recipe>("select Id, Photo1, Photo2, Photo3, Photo4, Photo5, Photo6, Photo7, Photo8, Photo9 from Recipes where Id=?;", id).FirstOrDefault();
                return recipe == null
                    ? new byte[Recipe.MaximumPhotos - 1][]
                    : new[] { recipe.Photo1, recipe.Photo2, recipe.Photo3, recipe.Photo4, recipe.Photo5, recipe.Photo6, recipe.Photo7, recipe.Photo8, recipe.Photo9 };
            }
        }
    }
}
