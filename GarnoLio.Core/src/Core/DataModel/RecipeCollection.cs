using Localization.Core;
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
        /// Raised after a change saved in the app has been applied to List (for sync, see RaiseCollectionUpdatedEvent).
        /// </summary>
        public event Action CollectionUpdatedEvent;

        /// <summary>
        /// Called by SyncManager once a sync has brought changes, since sync writes don't raise the
        /// event. A collection not loaded yet has no listeners.
        /// </summary>
        public static void RaiseCollectionUpdatedEvent() => instance?.CollectionUpdatedEvent?.Invoke();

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
        /// The whole library, the favourites, then each of the user's collections.
        /// </summary>
        public List<SelectableCollection> SelectableCollections
        {
            get
            {
                var selectableCollections = new List<SelectableCollection>
                {
                    new SelectableCollection(CollectionType.User, string.Empty, List.Count),
                    new SelectableCollection(CollectionType.Favourites, string.Empty, List.Count(r => r.IsFavourite))
                };

                selectableCollections.AddRange(CollectionCollection.Instance.Names
                    .Select(name => new SelectableCollection(CollectionType.User, name, List.Count(r => RecipeContainsCollection(r, name)))));

                return selectableCollections;
            }
        }

        /// <summary>
        /// The recipes of the collection grouped by course; see GetRecipeGroups.
        /// </summary>
        public List<RecipeGroup> GetCourseRecipeGroups(CollectionType collectionType, string collection, RecipeGroupType filterGroupType, string filter, bool isFavourite)
        {
            return GetRecipeGroups(collectionType, collection, filterGroupType, filter, isFavourite, RecipeGroupType.Course);
        }

        /// <summary>
        /// The recipes of the collection grouped by category; see GetRecipeGroups.
        /// </summary>
        public List<RecipeGroup> GetCategoryRecipeGroups(CollectionType collectionType, string collection, RecipeGroupType filterGroupType, string filter, bool isFavourite)
        {
            return GetRecipeGroups(collectionType, collection, filterGroupType, filter, isFavourite, RecipeGroupType.Category);
        }

        /// <summary>
        /// Takes the recipes of the collection (the whole library when it is empty, the favourites
        /// for CollectionType.Favourites); then only the favourites when isFavourite is set, or
        /// else only those with the course or category named by filter, when it is not empty (those
        /// with none for the title of the last group below). A
        /// recipe is in the group of each of its courses (or categories); those with none make a
        /// last group of their own. Groups and their recipes are in name order.
        /// </summary>
        private List<RecipeGroup> GetRecipeGroups(CollectionType collectionType, string collection, RecipeGroupType filterGroupType, string filter, bool isFavourite, RecipeGroupType groupType)
        {
            var recipes = List.Where(r => collectionType == CollectionType.Favourites ? r.IsFavourite : string.IsNullOrEmpty(collection) || RecipeContainsCollection(r, collection));

            if (isFavourite)
            {
                recipes = recipes.Where(r => r.IsFavourite);
            }
            else if (!string.IsNullOrEmpty(filter))
            {
                // The title of the last group (no courses, no categories) picks the recipes without any.
                recipes = recipes.Where(r => filterGroupType == RecipeGroupType.Course
                    ? (filter == AppResources.RecipeList_No_courses ? !r.Courses.Any() : RecipeContainsCourse(r, filter))
                    : (filter == AppResources.RecipeList_No_categories ? !r.Categories.Any() : RecipeContainsCategory(r, filter)));
            }

            var ordered = recipes.OrderBy(r => r.Title, StringComparer.CurrentCultureIgnoreCase).ToList();
            Func<Recipe, List<string>> names = r => groupType == RecipeGroupType.Course ? r.Courses : r.Categories;

            var groups = ordered
                .SelectMany(r => names(r).Select(name => new { Name = name, Recipe = r }))
                .GroupBy(g => g.Name, StringComparer.CurrentCultureIgnoreCase)
                .OrderBy(g => g.Key, StringComparer.CurrentCultureIgnoreCase)
                .Select(g => CreateRecipeGroup(groupType, g.Key, g.Select(x => x.Recipe).Distinct().ToList()))
                .ToList();

            var ungrouped = ordered.Where(r => !names(r).Any()).ToList();
            if (ungrouped.Any())
            {
                groups.Add(CreateRecipeGroup(groupType, groupType == RecipeGroupType.Course ? AppResources.RecipeList_No_courses : AppResources.RecipeList_No_categories, ungrouped));
            }

            return groups;
        }

        private static RecipeGroup CreateRecipeGroup(RecipeGroupType recipeGroupType, string title, List<Recipe> recipes)
        {
            var recipesWithImages = recipes.Where(r => r.HasPhoto).ToList();

            return new RecipeGroup
            {
                RecipeGroupType = recipeGroupType,
                Title = title,
                Recipes = recipes,
                RecipesWithImages = recipesWithImages.Any() ? recipesWithImages : null
            };
        }

        /// <summary>
        /// Like SearchRecipesForAllWordsOrderedByTitleMatch, without the recipe itself and the
        /// recipes it already links to.
        /// </summary>
        public List<Recipe> SearchRecipesForAllWordsOrderedByTitleMatchExcludingLinkedRecipes(string query, Recipe recipe)
        {
            return SearchRecipesForAllWordsOrderedByTitleMatch(query)
                .Where(r => r.Id != recipe.Id && !recipe.LinkedRecipeIds.Contains(r.Id))
                .ToList();
        }

        /// <summary>
        /// The recipes titled exactly so, ignoring case.
        /// </summary>
        public List<Recipe> SearchRecipeTitlesExact(string title)
        {
            return List.Where(r => string.Equals(r.Title, title, StringComparison.CurrentCultureIgnoreCase)).ToList();
        }

        /// <summary>
        /// The recipes last viewed, latest first, as kept in AppSettings.RecentlyViewedRecipeIds:
        /// "id=scale" entries separated by commas.
        /// </summary>
        public List<Recipe> RecentlyViewedRecipes => RecentlyViewed().Select(e => GetById(e.Key)).Where(r => r != null).ToList();

        public const int MaximumRecentlyViewedRecipes = 20;

        /// <summary>
        /// Puts the recipe first in the recently viewed list, with the scale it was viewed at.
        /// </summary>
        public void AddRecipeToRecentlyViewedList(Recipe recipe, string scale)
        {
            var entries = RecentlyViewed().Where(e => e.Key != recipe.Id).ToList();
            entries.Insert(0, new KeyValuePair<string, string>(recipe.Id, scale ?? "1"));
            SaveRecentlyViewed(entries.Take(MaximumRecentlyViewedRecipes));
        }

        /// <summary>
        /// Keeps the scale the recipe was last viewed at.
        /// </summary>
        public void SaveRecipeScale(Recipe recipe, string scale)
        {
            var entries = RecentlyViewed();
            var index = entries.FindIndex(e => e.Key == recipe.Id);
            if (index < 0)
            {
                AddRecipeToRecentlyViewedList(recipe, scale);
                return;
            }

            entries[index] = new KeyValuePair<string, string>(recipe.Id, scale ?? "1");
            SaveRecentlyViewed(entries);
        }

        /// <summary>
        /// The scale the recipe was last viewed at; "1" when it has not been viewed.
        /// </summary>
        public string GetRecipeScale(string recipeId)
        {
            var entry = RecentlyViewed().FirstOrDefault(e => e.Key == recipeId);
            return entry.Key != null ? entry.Value : "1";
        }

        private static List<KeyValuePair<string, string>> RecentlyViewed()
        {
            return AppSettings.RecentlyViewedRecipeIds
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(e => e.Split('='))
                .Select(p => new KeyValuePair<string, string>(p[0], p.Length > 1 ? p[1] : "1"))
                .ToList();
        }

        private static void SaveRecentlyViewed(IEnumerable<KeyValuePair<string, string>> entries)
        {
            AppSettings.RecentlyViewedRecipeIds = string.Join(",", entries.Select(e => e.Key + "=" + e.Value));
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
