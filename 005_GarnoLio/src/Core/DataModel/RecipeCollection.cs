using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The recipes not deleted, loaded once without their photos and kept current from Recipe's
    /// data-updated event.
    /// </summary>
    public class RecipeCollection
    {
        private static RecipeCollection instance;
        public static RecipeCollection Instance => instance ?? (instance = new RecipeCollection());

        public ObservableCollection<Recipe> List { get; }

        /// <summary>
        /// Raised after a change saved in the app (not one from sync) has been applied to List.
        /// </summary>
        public event Action CollectionUpdatedEvent;

        private RecipeCollection()
        {
            List = new ObservableCollection<Recipe>(new RecipeRepository().GetAllExceptDeleted());
            Recipe.OnDataUpdatedEvent += OnRecipeDataUpdated;
        }

        private void OnRecipeDataUpdated(Recipe recipe, Recipe previousRecipe, bool raiseCollectionUpdatedEvent)
        {
            var existing = List.FirstOrDefault(r => r.Id == recipe.Id);
            if (existing != null)
            {
                List.Remove(existing);
            }

            if (!recipe.IsDeleted)
            {
                List.Add(recipe);
            }

            if (raiseCollectionUpdatedEvent)
            {
                CollectionUpdatedEvent?.Invoke();
            }
        }

        /// <summary>
        /// Null when no recipe has the id.
        /// </summary>
        public Recipe GetById(string id)
        {
            return List.FirstOrDefault(r => r.Id == id);
        }

        /// <summary>
        /// Empty when no recipe has the id.
        /// </summary>
        public string GetRecipeTitle(string id)
        {
            return GetById(id)?.Title ?? string.Empty;
        }

        public static bool RecipeContainsCourse(Recipe recipe, string course)
        {
            return recipe.Courses.Contains(course, StringComparer.CurrentCultureIgnoreCase);
        }

        public static bool RecipeContainsCategory(Recipe recipe, string category)
        {
            return recipe.Categories.Contains(category, StringComparer.CurrentCultureIgnoreCase);
        }

        public static bool RecipeContainsCollection(Recipe recipe, string collection)
        {
            return recipe.Collections.Contains(collection, StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// True when the word is in the title, ingredients, directions, notes, source or one of the
        /// recipe's courses, categories or collections, ignoring case.
        /// </summary>
        public static bool RecipeContainsWord(Recipe recipe, string word)
        {
            return TextContains(recipe.Title, word)
                || TextContains(recipe.Ingredients, word)
                || TextContains(recipe.Directions, word)
                || TextContains(recipe.Notes, word)
                || TextContains(recipe.Source, word)
                || recipe.Courses.Any(c => TextContains(c, word))
                || recipe.Categories.Any(c => TextContains(c, word))
                || recipe.Collections.Any(c => TextContains(c, word));
        }

        private static bool TextContains(string text, string word)
        {
            return text != null && CultureInfo.CurrentCulture.CompareInfo.IndexOf(text, word, CompareOptions.IgnoreCase) >= 0;
        }

        /// <summary>
        /// The recipes holding every word of query, those with the words in their title first,
        /// each part in title order.
        /// </summary>
        public List<Recipe> SearchRecipesForAllWordsOrderedByTitleMatch(string query)
        {
            var words = (query ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            return List
                .Where(r => words.All(w => RecipeContainsWord(r, w)))
                .OrderBy(r => words.All(w => TextContains(r.Title, w)) ? 0 : 1)
                .ThenBy(r => r.Title, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The recipes matching every part of an advanced search that is set, in title order.
        /// </summary>
        public List<Recipe> SearchRecipes(AdvancedSearchQuery query)
        {
            var nutritionQuery = query.NutritionQuery;

            return List
                .Where(r => query.AllWordsList.All(w => RecipeContainsWord(r, w)))
                .Where(r => query.ExactWordsList.All(w => RecipeContainsWord(r, w)))
                .Where(r => !query.AnyWordsList.Any() || query.AnyWordsList.Any(w => RecipeContainsWord(r, w)))
                .Where(r => !query.NoneWordsList.Any(w => RecipeContainsWord(r, w)))
                .Where(r => MatchesValues(r.Courses, query.CourseSearchMode, query.Courses))
                .Where(r => MatchesValues(r.Categories, query.CategorySearchMode, query.Categories))
                .Where(r => MatchesValues(r.Collections, query.CollectionSearchMode, query.Collections))
                .Where(r => !query.HasPrepTime || (r.HasPreparationTime && r.PreparationTime <= query.PrepTime))
                .Where(r => !query.HasCookTime || (r.HasCookingTime && r.CookingTime <= query.CookTime))
                .Where(r => !query.HasTotalTime || (r.PreparationTime + r.CookingTime > 0 && r.PreparationTime + r.CookingTime <= query.TotalTime))
                .Where(r => !query.HasRating || r.Rating >= query.Rating)
                .Where(r => !query.HasIsFavourite || r.IsFavourite)
                .Where(r => !query.HasNutrition || MatchesNutrition(r, nutritionQuery))
                .Where(r => !query.HasExcludeRecipesInMealPlannerDays || !IsInMealPlanner(r, query.ExcludeRecipesInMealPlannerDays))
                .Where(r => !query.HasIncludeRecipesInMealPlannerDays || IsInMealPlanner(r, query.IncludeRecipesInMealPlannerDays))
                .OrderBy(r => r.Title, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The recipes a meal plan can be drawn from: those matching its courses, categories and
        /// collections and holding any of its words.
        /// </summary>
        public List<Recipe> SearchRecipes(MealPlanCreatorSearchQuery query)
        {
            return List
                .Where(r => MatchesValues(r.Courses, query.CourseSearchMode, query.Courses))
                .Where(r => MatchesValues(r.Categories, query.CategorySearchMode, query.Categories))
                .Where(r => MatchesValues(r.Collections, query.CollectionSearchMode, query.Collections))
                .Where(r => !query.AnyWordsList.Any() || query.AnyWordsList.Any(w => RecipeContainsWord(r, w)))
                .OrderBy(r => r.Title, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// All: the recipe has every value; Any: it has one of them (or no values are chosen);
        /// None: it has no value at all.
        /// </summary>
        private static bool MatchesValues(List<string> recipeValues, MultipleValueSearchMode searchMode, List<string> values)
        {
            switch (searchMode)
            {
                case MultipleValueSearchMode.None:
                    return !recipeValues.Any();
                case MultipleValueSearchMode.All:
                    return values.All(v => recipeValues.Contains(v, StringComparer.CurrentCultureIgnoreCase));
                default:
                    return !values.Any() || values.Any(v => recipeValues.Contains(v, StringComparer.CurrentCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Each nutrient the query sets must be known for the recipe and below (LessThan) or above
        /// (MoreThan) the query's amount.
        /// </summary>
        private static bool MatchesNutrition(Recipe recipe, NutritionQuery query)
        {
            return MatchesNutrient(recipe.NutCalories, query.NutCalories, query.NutCaloriesValueComparer)
                && MatchesNutrient(recipe.NutTotalFat, query.NutTotalFat, query.NutTotalFatValueComparer)
                && MatchesNutrient(recipe.NutSaturatedFat, query.NutSaturatedFat, query.NutSaturatedFatValueComparer)
                && MatchesNutrient(recipe.NutCholesterol, query.NutCholesterol, query.NutCholesterolValueComparer)
                && MatchesNutrient(recipe.NutSodium, query.NutSodium, query.NutSodiumValueComparer)
                && MatchesNutrient(recipe.NutTotalCarbohydrate, query.NutTotalCarbohydrate, query.NutTotalCarbohydrateValueComparer)
                && MatchesNutrient(recipe.NutDietaryFiber, query.NutDietaryFiber, query.NutDietaryFiberValueComparer)
                && MatchesNutrient(recipe.NutSugars, query.NutSugars, query.NutSugarsValueComparer)
                && MatchesNutrient(recipe.NutProtein, query.NutProtein, query.NutProteinValueComparer);
        }

        private static bool MatchesNutrient(double? recipeValue, double? queryValue, ValueComparer valueComparer)
        {
            if (!queryValue.HasValue)
            {
                return true;
            }

            if (!recipeValue.HasValue)
            {
                return false;
            }

            return valueComparer == ValueComparer.LessThan ? recipeValue.Value < queryValue.Value : recipeValue.Value > queryValue.Value;
        }

        /// <summary>
        /// True when a meal with the recipe's title is planned within the given number of days
        /// before or after today.
        /// </summary>
        private static bool IsInMealPlanner(Recipe recipe, int days)
        {
            var today = DateTime.Today;
            return MealCollection.Instance.List.Any(m => m.Title == recipe.Title && Math.Abs((m.MealDate.Date - today).TotalDays) <= days);
        }

        /// <summary>
        /// Renames the course in every recipe that has it.
        /// </summary>
        public async Task UpdateRecipeCourses(Course originalCourse, Course course)
        {
            await ReplaceInRecipes(r => r.Courses, originalCourse.Name, course.Name);
        }

        public async Task RemoveRecipeCourses(Course course)
        {
            await ReplaceInRecipes(r => r.Courses, course.Name, null);
        }

        public async Task UpdateRecipeCategories(Category originalCategory, Category category)
        {
            await ReplaceInRecipes(r => r.Categories, originalCategory.Name, category.Name);
        }

        public async Task RemoveRecipeCategories(Category category)
        {
            await ReplaceInRecipes(r => r.Categories, category.Name, null);
        }

        public async Task UpdateRecipeCollections(Collection originalCollection, Collection collection)
        {
            await ReplaceInRecipes(r => r.Collections, originalCollection.Name, collection.Name);
        }

        public async Task RemoveRecipeCollections(Collection collection)
        {
            await ReplaceInRecipes(r => r.Collections, collection.Name, null);
        }

        /// <summary>
        /// In each recipe whose list holds oldName, replaces it with newName (or removes it when
        /// newName is null) and saves the recipe.
        /// </summary>
        private async Task ReplaceInRecipes(Func<Recipe, List<string>> names, string oldName, string newName)
        {
            var recipes = List.Where(r => names(r).Contains(oldName)).ToList();
            foreach (var recipe in recipes)
            {
                var list = names(recipe);
                var index = list.IndexOf(oldName);
                list.RemoveAt(index);
                if (newName != null && !list.Contains(newName))
                {
                    list.Insert(index, newName);
                }

                await recipe.SaveChanges();
            }
        }
    }
}
