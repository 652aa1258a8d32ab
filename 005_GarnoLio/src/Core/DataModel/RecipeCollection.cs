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
