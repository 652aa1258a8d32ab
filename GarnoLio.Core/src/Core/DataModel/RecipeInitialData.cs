/*
 * Fills a newly created database with its starting data. In order, it adds the sample recipes, the
 * default courses and categories, the default meal types, the shopping list categories, and last
 * the shopping list category items. Recipe, course and category ids come from GuidUtils.Create
 * with the ISO OID namespace and a name string, not from a random source. Each save is awaited
 * before the next one starts, so the data is written in this order. The shopping list items are
 * written in one transaction that is committed only after all of them have gone through.
 */
using GarnoLio.Core.Common;
using Localization.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The data a new database starts with: the sample recipes, the default courses, categories and meal types and the
    /// default shopping list categories with the item names that belong to them.
    /// </summary>
    public class RecipeInitialData
    {
        /// <summary>
        /// Runs once, on the first run, after the schema has been created.
        /// </summary>
        public static async Task CreateDatabaseData()
        {
            // The counter is incremented before use, so the first sample's id input is "1_" plus
            // its title and the second's is "2_" plus its title. This keeps two samples with equal
            // titles from sharing an id.
            var number = 0;
            foreach (var recipe in SampleRecipes())
            {
                // Like version 2's, the ids are derived from the number and title: every device's samples are the same recipes.
                recipe.Id = GuidUtils.Create(GuidUtils.IsoOidNamespace, string.Format("{0}_{1}", ++number, recipe.Title)).ToString();
                // The date is stamped in UTC at seeding time, so all samples get nearly the same
                // added date.
                recipe.AddedDate = DateTime.UtcNow;
                // Each recipe is saved separately, in list order.
                await recipe.AddUpdateRecipe();
            }

            // The default courses and categories of the strings; like version 6's, their ids are
            // derived from the name alone.
            foreach (var name in new[] { AppResources.RecipeCourse_Appetizer, AppResources.RecipeCourse_Beverage, AppResources.RecipeCourse_Breakfast, AppResources.RecipeCourse_Brunch, AppResources.RecipeCourse_Dessert, AppResources.RecipeCourse_Main_Dish, AppResources.RecipeCourse_Side_Dish, AppResources.RecipeCourse_Snack })
            {
                // The name is the localized resource string, so the same name gives the same id,
                // and a different language gives different names and ids.
                await new Course { Id = GuidUtils.Create(GuidUtils.IsoOidNamespace, name).ToString(), Name = name }.SaveChanges();
            }

            foreach (var name in new[] { AppResources.RecipeCategory_Barbecue, AppResources.RecipeCategory_Beef, AppResources.RecipeCategory_Bread, AppResources.RecipeCategory_Cake, AppResources.RecipeCategory_Casserole, AppResources.RecipeCategory_Chicken, AppResources.RecipeCategory_Chocolate, AppResources.RecipeCategory_Cookie, AppResources.RecipeCategory_Egg, AppResources.RecipeCategory_Fish, AppResources.RecipeCategory_Lamb, AppResources.RecipeCategory_Muffin, AppResources.RecipeCategory_Noodle, AppResources.RecipeCategory_Pasta, AppResources.RecipeCategory_Pie, AppResources.RecipeCategory_Pork, AppResources.RecipeCategory_Rice, AppResources.RecipeCategory_Salad, AppResources.RecipeCategory_Sandwich, AppResources.RecipeCategory_Sauce, AppResources.RecipeCategory_Soup, AppResources.RecipeCategory_Tart, AppResources.RecipeCategory_Vegetable, AppResources.RecipeCategory_Vegetarian })
            {
                // Categories get their ids the same way as courses, from the name alone.
                await new Category { Id = GuidUtils.Create(GuidUtils.IsoOidNamespace, name).ToString(), Name = name }.SaveChanges();
            }

            foreach (var defaultMealType in MealTypeData.DefaultMealTypes)
            {
                var mealType = new MealType();
                // Each default is copied into a new MealType and that copy is saved, so the
                // objects in DefaultMealTypes are left untouched.
                mealType.CopyFrom(defaultMealType);
                await mealType.SaveChanges();
            }

            await ShoppingListCategory.SaveAllChanges(ShoppingListCategoryData.DefaultCategories(), false);

            var shoppingListCategoryItems = ShoppingListCategoryData.DefaultCategoryItems();
            var repository = new ShoppingListCategoryItemRepository();
            // The using block disposes the transaction even if an insert throws; in that case the
            // Commit below is skipped.
            using (var db = repository.BeginTransaction())
            {
                foreach (var shoppingListCategoryItem in shoppingListCategoryItems)
                {
                    // Each item is flagged dirty before its InsertOrUpdate, which runs in the
                    // shared transaction db.
                    shoppingListCategoryItem.IsDirty = true;
                    await shoppingListCategoryItem.InsertOrUpdate(db, false);
                }

                // Runs once, after every item has been written, so the items are committed
                // together.
                repository.Commit(db);
            }
        }

        /// <summary>
        /// The six sample recipes of the strings, in the app's language.
        /// </summary>
        public static List<Recipe> SampleRecipes()
        {
            // Each call builds new Recipe objects, so setting Id and AddedDate in
            // CreateDatabaseData changes only that call's copies. Only the first two samples have
            // a serving size, and the fourth has no nutrition serving size.
            return new List<Recipe>
            {
                new Recipe
                {
                    Title = AppResources.SampleRecipe1_Title,
                    Ingredients = AppResources.SampleRecipe1_Ingredients,
                    Directions = AppResources.SampleRecipe1_Directions,
                    ServingSize = AppResources.SampleRecipe1_ServingSize,
                    NutServingSize = AppResources.SampleRecipe1_NutServingSize
                },
                new Recipe
                {
                    Title = AppResources.SampleRecipe2_Title,
                    Ingredients = AppResources.SampleRecipe2_Ingredients,
                    Directions = AppResources.SampleRecipe2_Directions,
                    ServingSize = AppResources.SampleRecipe2_ServingSize,
                    NutServingSize = AppResources.SampleRecipe2_NutServingSize
                },
                new Recipe
                {
                    Title = AppResources.SampleRecipe3_Title,
                    Ingredients = AppResources.SampleRecipe3_Ingredients,
                    Directions = AppResources.SampleRecipe3_Directions,
                    NutServingSize = AppResources.SampleRecipe3_NutServingSize
                },
                new Recipe
                {
                    Title = AppResources.SampleRecipe4_Title,
                    Ingredients = AppResources.SampleRecipe4_Ingredients,
                    Directions = AppResources.SampleRecipe4_Directions
                },
                new Recipe
                {
                    Title = AppResources.SampleRecipe5_Title,
                    Ingredients = AppResources.SampleRecipe5_Ingredients,
                    Directions = AppResources.SampleRecipe5_Directions,
                    NutServingSize = AppResources.SampleRecipe5_NutServingSize
                },
                new Recipe
                {
                    Title = AppResources.SampleRecipe6_Title,
                    Ingredients = AppResources.SampleRecipe6_Ingredients,
                    Directions = AppResources.SampleRecipe6_Directions,
                    NutServingSize = AppResources.SampleRecipe6_NutServingSize
                }
            };
        }
    }
}
