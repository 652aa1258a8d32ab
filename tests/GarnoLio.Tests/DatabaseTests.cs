/*
 * Runs the core data layer against real SQLite files: the fixture's shared database at
 * DatabaseManager.DatabasePath, and extra files in the fixture's data folder that the upgrade
 * tests build by hand and pass to their own DatabaseManager. Most tests write to the shared
 * database, so the checks look for their own rows, filter by known ids or use a fresh collection
 * name instead of counting everything. Static state in ServiceLocator.Application and AppSettings
 * is swapped inside try blocks and restored in finally, so later tests see it unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarnoLio.Core;
using GarnoLio.Core.Common;
using GarnoLio.Core.Database;
using GarnoLio.Core.DataModel;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The database: its creation on a first run, upgrades of older versions, and recipes stored
    /// with their child rows.
    /// </summary>
    [Collection("Core")]
    public class DatabaseTests
    {
        /// <summary>
        /// Injected by xunit; the tests in this collection share this instance and so the same
        /// database.
        /// </summary>
        private readonly CoreFixture fixture;

        public DatabaseTests(CoreFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void First_run_creates_the_newest_schema_with_the_default_data()
        {
            // Holds only if the fixture started on an empty data folder, so the checks below read
            // the data seeded by that first start.
            Assert.True(fixture.WasFirstRun);
            Assert.True(File.Exists(DatabaseManager.DatabasePath));

            var databaseManager = new DatabaseManager(DatabaseManager.DatabasePath);
            // 12 is the newest schema version; the upgrade tests expect the same number as
            // CurrentDBVersion, and a stored 13 is refused as a later version.
            Assert.Equal(12, databaseManager.GetDatabaseVersion());
            Assert.True(databaseManager.CheckIsValidGarnoLioDatabase());

            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(DatabaseManager.DatabasePath))
            {
                // A fixed id for the default shopping list, which must carry the localized default
                // name.
                Assert.Equal(AppResources.ShoppingList_Default_List_Name, db.ExecuteScalar<string>("select Name from ShoppingLists where Id = '838a5c76-f650-495d-b270-11a80478f177'"));
            }

            var recipes = new RecipeRepository().GetAllExceptDeleted();
            foreach (var sample in RecipeInitialData.SampleRecipes())
            {
                // Ids are not compared; a seeded recipe only has to match on title, ingredients
                // and directions and have an added date.
                Assert.Contains(recipes, r => r.Title == sample.Title && r.Ingredients == sample.Ingredients && r.Directions == sample.Directions && r.AddedDate.HasValue);
            }

            // Course ids are name-based guids, so the same name always gives the same id; the
            // version 1 upgrade test expects this scheme for its Courses and Categories rows.
            Assert.Contains(new CourseRepository().GetAllExceptDeleted(), c => c.Name == AppResources.RecipeCourse_Main_Dish && c.Id == GuidUtils.Create(GuidUtils.IsoOidNamespace, c.Name).ToString());
            Assert.Contains(new CategoryRepository().GetAllExceptDeleted(), c => c.Name == AppResources.RecipeCategory_Vegetarian);

            var mealTypes = new MealTypeRepository().GetAllExceptDeleted();
            foreach (var defaultMealType in MealTypeData.DefaultMealTypes)
            {
                Assert.Contains(mealTypes, m => m.Id == defaultMealType.Id && m.Name == defaultMealType.Name && m.MealTime == defaultMealType.MealTime);
            }

            var defaultCategoryIds = ShoppingListCategoryData.DefaultCategories().Select(c => c.Id).ToList();
            // Filtered to the default ids, so rows that other users of the shared database add
            // can't change the counts.
            var categories = new ShoppingListCategoryRepository().GetAllExceptDeleted().Where(c => defaultCategoryIds.Contains(c.Id)).ToList();
            Assert.Equal(19, categories.Count);
            // OrderByDescending then First picks the highest Position, which must be Produce; the
            // next line requires every default to sit above OtherCategory.
            Assert.Equal(AppResources.ShoppingListCategory_Produce, categories.OrderByDescending(c => c.Position).First().Name);
            Assert.All(categories, c => Assert.True(c.Position > ShoppingListCategoryData.OtherCategory.Position));

            var defaultItemIds = ShoppingListCategoryData.DefaultCategoryItems().Select(i => i.Id).ToList();
            var items = new ShoppingListCategoryItemRepository().GetAllExceptDeleted().Where(i => defaultItemIds.Contains(i.Id)).ToList();
            // 768 default items must exist; apples must then point at the Produce category's id.
            Assert.Equal(768, items.Count);
            var apples = Assert.Single(items, i => i.Name == AppResources.SLCI_Apples);
            Assert.Equal(categories.Single(c => c.Name == AppResources.ShoppingListCategory_Produce).Id, apples.ShoppingListCategoryId);
        }

        [Fact]
        public async Task A_second_start_on_the_same_folder_is_not_a_first_run()
        {
            // A second application over the same data folder; the finally puts the fixture's
            // application back so later tests don't run on this one.
            var application = new TestApplication();
            var previousApplication = ServiceLocator.Application;
            ServiceLocator.Application = application;
            try
            {
                // The database already exists from the fixture's start, so IsFirstRun must be
                // false and the schema check must not seed again.
                await application.AppCore.InitializeDatabase();
                Assert.False(application.AppCore.IsFirstRun);
                await application.AppCore.EnsureDatabaseSchemaUpToDate();
            }
            finally
            {
                ServiceLocator.Application = previousApplication;
            }

            // 6 matches means the samples were seeded only once; a second seeding would give more.
            Assert.Equal(6, new RecipeRepository().GetAllExceptDeleted().Count(r => RecipeInitialData.SampleRecipes().Any(s => s.Title == r.Title && s.Ingredients == r.Ingredients)));
        }

        [Fact]
        public async Task A_recipe_is_read_back_with_its_courses_categories_collections_links_and_photos()
        {
            var photo1 = new byte[] { 1, 2, 3 };
            var photo2 = new byte[] { 4, 5 };
            var recipe = new Recipe
            {
                Title = "Lemon tart",
                Ingredients = "3 lemons\n200g sugar",
                Courses = { "Dessert" },
                Categories = { "Baking", "Citrus" },
                Collections = { "Sunday lunch" },
                LinkedRecipeIds = { "b", "a" },
                NutCalories = 320
            };
            recipe.AddPhoto(photo1);
            recipe.AddPhoto(photo2);

            await recipe.AddUpdateRecipe();

            var stored = new RecipeRepository().GetById(recipe.Id);
            Assert.Equal("Lemon tart", stored.Title);
            Assert.Equal(new[] { "Dessert" }, stored.Courses);
            Assert.Equal(new[] { "Baking", "Citrus" }, stored.Categories);
            Assert.Equal(new[] { "Sunday lunch" }, stored.Collections);
            // Link ids come back in the order given, not sorted.
            Assert.Equal(new[] { "b", "a" }, stored.LinkedRecipeIds);
            Assert.Equal(320, stored.NutCalories);
            // A local save leaves the recipe dirty; rows written by InsertOrUpdateFromSync are
            // expected clean instead, as the delete test checks.
            Assert.True(stored.IsDirty);
            Assert.Equal(new[] { photo1, photo2 }, stored.Photos);
            // Expected: Photos keeps both in the order added, while Photo1 holds the second photo
            // and Photo2 stays null.
            Assert.Equal(photo2, stored.Photo1);
            Assert.Null(stored.Photo2);

            // The recipe list is loaded without photos; they are read when first used.
            var listed = RecipeCollection.Instance.GetById(recipe.Id);
            Assert.NotNull(listed);
            // The where text is passed as SQL; HasPhoto must be known without the bytes, and
            // Categories still come back filled.
            var withoutPhoto = new RecipeRepository().GetAllWithoutPhoto("where IsDeleted = 0").Single(r => r.Id == recipe.Id);
            Assert.True(withoutPhoto.HasPhoto);
            Assert.Equal(new[] { photo1, photo2 }, withoutPhoto.Photos);
            Assert.Equal(new[] { "Baking", "Citrus" }, withoutPhoto.Categories);

            // An edit replaces the child rows and keeps the photos.
            stored.Categories = new System.Collections.Generic.List<string> { "Citrus", "Quick" };
            stored.LinkedRecipeIds = new System.Collections.Generic.List<string> { "a" };
            await stored.SaveChanges();
            var edited = new RecipeRepository().GetById(recipe.Id);
            Assert.Equal(new[] { "Citrus", "Quick" }, edited.Categories);
            Assert.Equal(new[] { "a" }, edited.LinkedRecipeIds);
            // After this one edit VersionNo is expected to be 1; categories come back in the order
            // given, Citrus before Quick.
            Assert.Equal(1, edited.VersionNo);
            Assert.Equal(new[] { photo1, photo2 }, edited.Photos);
        }

        [Fact]
        public async Task A_deleted_recipe_that_was_never_synced_is_removed_and_a_synced_one_is_kept_as_deleted()
        {
            var local = new Recipe { Title = "Never synced", Courses = { "Main" } };
            await local.AddUpdateRecipe();
            // This recipe never reached the server, so deleting it must remove the row, its entry
            // in RecipeCollection and its RecipeCourses rows.
            await local.DeleteRecipe();

            Assert.Null(new RecipeRepository().GetById(local.Id));
            Assert.Null(RecipeCollection.Instance.GetById(local.Id));
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(DatabaseManager.DatabasePath))
            {
                // The id is bound to the ?; a count of zero shows the child course rows went with
                // the recipe.
                Assert.Equal(0, db.ExecuteScalar<int>("select count(*) from RecipeCourses where RecipeId = ?", local.Id));
            }

            var synced = new Recipe { Id = Guid.NewGuid().ToString(), Title = "From the server", LastModified = new DateTime(2020, 1, 1) };
            // Stored as coming from the server, so it is not dirty; deleting it must then keep the
            // row as a dirty soft delete, which GetAllDirty still returns.
            await synced.InsertOrUpdateFromSync();
            Assert.False(new RecipeRepository().GetById(synced.Id).IsDirty);

            await synced.DeleteRecipe();

            var deleted = new RecipeRepository().GetById(synced.Id);
            Assert.True(deleted.IsDeleted);
            Assert.True(deleted.IsDirty);
            Assert.DoesNotContain(new RecipeRepository().GetAllExceptDeleted(), r => r.Id == synced.Id);
            Assert.Contains(new RecipeRepository().GetAllDirty(), r => r.Id == synced.Id);
        }

        [Fact]
        public async Task Sharing_the_planner_keeps_the_stamp_the_server_gave_it()
        {
            // Makes the default planner look synced with a fixed stamp; creating and then removing
            // a share id must leave LastModified at that stamp.
            var synced = new MealPlanner { Id = MealPlanner.GetDefaultMealPlanner().Id, LastModified = new DateTime(2020, 1, 1) };
            await synced.InsertOrUpdateFromSync();

            await MealPlanner.GetDefaultMealPlanner().CreateShareId("UTC");
            var shared = MealPlanner.GetDefaultMealPlanner();
            await shared.RemoveShareId();

            Assert.Equal(new DateTime(2020, 1, 1), shared.LastModified);
        }

        [Fact]
        public async Task A_recipe_saved_while_a_sync_writes_waits_for_the_syncs_commit()
        {
            using (var sync = ServiceLocator.SQLiteConnectionFactory.Create(DatabaseManager.DatabasePath))
            {
                // begin immediate takes SQLite's write lock on this second connection; the delayed
                // task holds it for 1500 ms before it commits.
                sync.Execute("begin immediate");
                var commit = Task.Delay(1500).ContinueWith(_ => sync.Execute("commit"));

                var recipe = new Recipe { Title = "Saved while syncing" };
                // Must wait for the lock and succeed rather than throw; the using keeps the
                // locking connection open until the commit has run.
                await recipe.AddUpdateRecipe();
                await commit;
                Assert.Equal("Saved while syncing", new RecipeRepository().GetById(recipe.Id).Title);
            }
        }

        [Fact]
        public async Task Converting_a_recipe_to_metric_rewrites_its_amounts_and_leaves_other_numbers()
        {
            var recipe = new Recipe
            {
                Title = "Shortbread",
                Ingredients = "2 cups flour\n8 oz butter\n2 large eggs",
                Directions = "Bake at 350°F for 20 minutes."
            };
            await recipe.AddUpdateRecipe();

            await recipe.ConvertUnits(RecipeScaler.UnitSystem.Metric);

            var stored = new RecipeRepository().GetById(recipe.Id);
            // Worked values: 2 cups gives 473 ml (about 236.6 ml a cup), 8 oz gives 227 g (about
            // 28.35 g an ounce), and 350 °F gives 177 °C ((350 − 32) × 5/9 ≈ 176.7); the eggs and
            // the 20 minutes have no unit and stay.
            Assert.Equal("473 ml flour\n227 g butter\n2 large eggs", stored.Ingredients);
            Assert.Equal("Bake at 177°C for 20 minutes.", stored.Directions);

            await stored.ConvertUnits(RecipeScaler.UnitSystem.Imperial);
            // Only the first line is checked on the way back: 473 ml must turn into 2 cups again.
            Assert.StartsWith("2 cups flour\n", new RecipeRepository().GetById(recipe.Id).Ingredients);
        }

        [Fact]
        public async Task Renaming_a_course_renames_it_in_its_recipes_and_deleting_it_removes_it()
        {
            await Course.AddNew("Elevenses");
            var course = CourseCollection.Instance.List.Single(c => c.Name == "Elevenses");
            var recipe = new Recipe { Title = "Pancakes", Courses = { "Elevenses", "Dessert" } };
            await recipe.AddUpdateRecipe();

            var original = new Course();
            original.CopyFrom(course);
            course.Name = "Late breakfast";
            // The copy taken before the rename carries the old name into SaveCourseFromEdit.
            await course.SaveCourseFromEdit(original);

            Assert.Contains("Late breakfast", CourseCollection.Instance.Names);
            Assert.DoesNotContain("Elevenses", CourseCollection.Instance.Names);
            // The expected order puts the renamed course after Dessert, not in its old first
            // place.
            Assert.Equal(new[] { "Dessert", "Late breakfast" }, new RecipeRepository().GetById(recipe.Id).Courses);

            await course.DeleteCourseFromEdit();

            Assert.DoesNotContain("Late breakfast", CourseCollection.Instance.Names);
            Assert.Equal(new[] { "Dessert" }, new RecipeRepository().GetById(recipe.Id).Courses);
        }

        [Fact]
        public async Task Recipes_are_grouped_by_course_for_the_home_page_with_the_courseless_last()
        {
            // A fresh collection name keeps recipes from other tests out of these groups.
            var collection = "Grouping test " + Guid.NewGuid().ToString("N");
            await new Recipe { Title = "B soup", Courses = { "Starter" }, Collections = { collection } }.AddUpdateRecipe();
            await new Recipe { Title = "A salad", Courses = { "Starter", "Main" }, Collections = { collection }, IsFavourite = true }.AddUpdateRecipe();
            await new Recipe { Title = "C bread", Collections = { collection } }.AddUpdateRecipe();

            var groups = RecipeCollection.Instance.GetCourseRecipeGroups(CollectionType.User, collection, RecipeGroupType.Course, string.Empty, false);

            // Groups come in name order, Main before Starter, with the group for recipes without a
            // course last; A salad is in two courses, so it appears in both groups.
            Assert.Equal(new[] { "Main", "Starter", AppResources.RecipeList_No_courses }, groups.Select(g => g.Title));
            // Within a group recipes are ordered by title; RecipesWithImages is expected to stay
            // null for this call.
            Assert.Equal(new[] { "A salad", "B soup" }, groups[1].Recipes.Select(r => r.Title));
            Assert.Null(groups[1].RecipesWithImages);

            var favourites = RecipeCollection.Instance.GetCourseRecipeGroups(CollectionType.User, collection, RecipeGroupType.Course, AppResources.Recipe_Favorites, true);
            // With the favourites flag on, only A salad is left in every group.
            Assert.All(favourites, g => Assert.Equal(new[] { "A salad" }, g.Recipes.Select(r => r.Title)));
            var withinStarter = RecipeCollection.Instance.GetCategoryRecipeGroups(CollectionType.User, collection, RecipeGroupType.Course, "Starter", false);
            // Limited to Starter, one group remains, holding both starters.
            Assert.Equal(2, Assert.Single(withinStarter).Recipes.Count);
        }

        [Fact]
        public async Task An_edited_shopping_item_keeps_the_category_the_user_chose_for_its_name()
        {
            var housewares = ShoppingListCategoryCollection.Instance.List.Single(c => c.Name == AppResources.ShoppingListCategory_Housewares);
            var shoppingList = ShoppingListCollection.Instance.List.First();
            await shoppingList.AddNewShoppingListItem("Picture hooks");
            var item = shoppingList.ShoppingListItems.Single(i => i.Name == "Picture hooks");
            // An unknown name falls to OtherCategory until the user picks a category for it.
            Assert.Equal(ShoppingListCategoryData.OtherCategory.Id, ShoppingListCategoryItemCollection.Instance.GetNearestShoppingListCategoryByName("Picture hooks").Id);

            await item.SaveEditedShoppingListItem(housewares);

            // The choice now applies to the same name with a count in front and in a different
            // case, while the item keeps its own name.
            Assert.Equal(housewares.Id, ShoppingListCategoryItemCollection.Instance.GetNearestShoppingListCategoryByName("2 picture hooks").Id);
            Assert.Equal("Picture hooks", new ShoppingListItemRepository().GetById(item.Id).Name);
            // Removes the item from the shared list; the name's category mapping remains.
            await ShoppingListItem.DeleteShoppingListItems(new[] { item });
        }

        [Fact]
        public void A_shopping_item_goes_to_the_category_of_its_longest_known_name()
        {
            var items = ShoppingListCategoryItemCollection.Instance;
            var produce = ShoppingListCategoryCollection.Instance.List.Single(c => c.Name == AppResources.ShoppingListCategory_Produce);
            var frozen = ShoppingListCategoryCollection.Instance.List.Single(c => c.Name == AppResources.ShoppingListCategory_Frozen_Food);

            Assert.Equal(produce.Id, items.GetNearestShoppingListCategoryByName("2 apples").Id);
            Assert.Equal(produce.Id, items.GetNearestShoppingListCategoryByName("3 ripe bananas").Id);
            // Expected in Frozen Food, so a longer known name in the text wins over any shorter
            // one; an unknown name like widgets gives OtherCategory.
            Assert.Equal(frozen.Id, items.GetNearestShoppingListCategoryByName("1 bag frozen peas").Id);
            Assert.Equal(ShoppingListCategoryData.OtherCategory.Id, items.GetNearestShoppingListCategoryByName("widgets").Id);
            // The exact lookup skips the count 12 and returns the Apples item.
            Assert.Equal(AppResources.SLCI_Apples, items.GetExactShoppingListCategoryItemByName("12 apples").Name);
        }

        [Fact]
        public void An_upgrade_from_version_1_turns_recipe_course_and_category_ids_into_guids()
        {
            var path = Path.Combine(fixture.DataFolder, "v1.db");
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(path))
            {
                // Splits the script on lines that hold only GO between CRLF breaks; empty pieces
                // are dropped before each one runs.
                foreach (var sql in Regex.Split(ReadScript("1 "), "\r\nGO\r\n").Where(s => s.Trim().Length > 0))
                {
                    db.Execute(sql);
                }

                // The test expects Soup to get id 1 and Bread id 2; the Winter category row with
                // RecipeId 1 belongs to Soup.
                db.Execute("insert into Recipes (Title, Course, Ingredients) values (?, ?, ?)", "Soup", "Starter", "water");
                db.Execute("insert into Recipes (Title) values (?)", "Bread");
                db.Execute("insert into RecipeCategories (RecipeId, Name) values (1, ?)", "Winter");
                db.Execute("insert into Courses (Name) values (?)", "Starter");
                db.Execute("insert into Categories (Name) values (?)", "Winter");
                // The stored version the manager reads; 1 makes the upgrade start from version 1.
                db.Execute("pragma user_version = 1;");
            }

            var lastRecipeSync = AppSettings.LastRecipeSyncMaxLastModified;
            // A later sync date, so that the rewind done by the upgrade shows; the finally
            // restores the previous value.
            AppSettings.LastRecipeSyncMaxLastModified = new DateTime(2021, 3, 1);
            try
            {
                var databaseManager = new DatabaseManager(path);
                databaseManager.EnsureSchemaUpToDate();

                Assert.Equal(1, databaseManager.PreviousDBVersion);
                Assert.Equal(12, databaseManager.CurrentDBVersion);
                // Version 5 rewinds the recipe sync to its cut-off; version 11's later cut-off
                // leaves the earlier date.
                Assert.Equal(new DateTime(2016, 11, 15), AppSettings.LastRecipeSyncMaxLastModified);
            }
            finally
            {
                AppSettings.LastRecipeSyncMaxLastModified = lastRecipeSync;
            }

            // New recipe ids are name-based guids over the old id and title: id 1 and Soup give
            // 1_Soup.
            var soupId = GuidUtils.Create(GuidUtils.IsoOidNamespace, "1_Soup").ToString();
            var breadId = GuidUtils.Create(GuidUtils.IsoOidNamespace, "2_Bread").ToString();
            var repository = new RecipeRepository(path);
            var soup = repository.GetById(soupId);
            Assert.Equal("water", soup.Ingredients);
            Assert.Equal(new[] { "Winter" }, soup.Categories);
            // The single course column of version 1 is read into Courses.
            Assert.Equal(new[] { "Starter" }, soup.Courses);
            Assert.NotNull(repository.GetById(breadId));
            // Both upgraded recipes must be offered to the next sync.
            Assert.Equal(2, repository.GetAllForSync().Count);

            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(path))
            {
                Assert.Equal(GuidUtils.Create(GuidUtils.IsoOidNamespace, "Starter").ToString(), db.ExecuteScalar<string>("select Id from Courses"));
                Assert.Equal(GuidUtils.Create(GuidUtils.IsoOidNamespace, "Winter").ToString(), db.ExecuteScalar<string>("select Id from Categories"));
                // The upgrade also creates the default shopping list, with its localized name.
                Assert.Equal(AppResources.ShoppingList_Default_List_Name, db.ExecuteScalar<string>("select Name from ShoppingLists"));
            }
        }

        [Fact]
        public void A_database_from_a_later_version_is_refused_and_left_as_it_was()
        {
            var path = Path.Combine(fixture.DataFolder, "later.db");
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(path))
            {
                // One above the newest version, 12.
                db.Execute("pragma user_version = 13;");
            }

            var databaseManager = new DatabaseManager(path);
            var exception = Assert.Throws<Exception>(() => databaseManager.EnsureSchemaUpToDate());
            Assert.Contains("later version", exception.Message);
            // The refused file keeps its version and is still not taken as a valid database.
            Assert.Equal(13, databaseManager.GetDatabaseVersion());
            Assert.False(databaseManager.CheckIsValidGarnoLioDatabase());
        }

        [Fact]
        public void A_failing_script_rolls_back_every_version_of_the_upgrade()
        {
            var path = Path.Combine(fixture.DataFolder, "broken.db");
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(path))
            {
                // A table the version 2 script creates already exists, so that script fails.
                db.Execute("create table ShoppingLists (Id varchar)");
            }

            var databaseManager = new DatabaseManager(path);
            var exception = Assert.Throws<Exception>(() => databaseManager.EnsureSchemaUpToDate());
            Assert.Contains("2 Sync and shopping lists", exception.Message);
            // Version 0 afterwards shows that the steps before the failing script were undone as
            // well.
            Assert.Equal(0, databaseManager.GetDatabaseVersion());
            Assert.False(databaseManager.CheckIsValidGarnoLioDatabase());
        }

        private static string ReadScript(string versionPrefix)
        {
            var assembly = typeof(DatabaseManager).Assembly;
            // Resource names are the namespace path plus the file name; the prefix 1 with its
            // trailing space keeps 10, 11 and 12 from matching, and Single throws if no name or
            // several names match.
            var name = assembly.GetManifestResourceNames().Single(n => n.StartsWith("GarnoLio.Core.Database.Scripts." + versionPrefix));
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
