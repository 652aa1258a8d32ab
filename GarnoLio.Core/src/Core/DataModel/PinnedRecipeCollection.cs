using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A recipe pinned to the home page, with the scale to show it at.
    /// </summary>
    public class PinnedRecipe
    {
        public Recipe Recipe { get; set; }

        public string Scale { get; set; }
    }

    /// <summary>
    /// The recipes pinned to the home page: those the user pinned (kept in
    /// AppSettings.PinnedRecipeIds, comma separated, latest first) and, when PinTodaysMeals is on,
    /// the recipes of today's meals at the meals' scales.
    /// </summary>
    public class PinnedRecipeCollection
    {
        private static PinnedRecipeCollection instance;
        public static PinnedRecipeCollection Instance => instance ?? (instance = new PinnedRecipeCollection());

        /// <summary>
        /// Raised when a recipe is pinned or unpinned, or PinTodaysMeals changes.
        /// </summary>
        public event Action PinnedRecipesCollectionUpdatedEvent;

        public bool PinTodaysMeals
        {
            get => AppSettings.PinTodaysMeals;
            set
            {
                AppSettings.PinTodaysMeals = value;
                PinnedRecipesCollectionUpdatedEvent?.Invoke();
            }
        }

        private List<string> PinnedRecipeIds => AppSettings.PinnedRecipeIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        /// <summary>
        /// Today's meal recipes first, then the pinned ones; each recipe once, deleted ones left
        /// out.
        /// </summary>
        public List<PinnedRecipe> PinnedRecipes
        {
            get
            {
                var pinnedRecipes = new List<PinnedRecipe>();

                if (PinTodaysMeals)
                {
                    foreach (var meal in MealCollection.Instance.GetMealsForDate(DateTime.Today))
                    {
                        var recipe = RecipeCollection.Instance.List.FirstOrDefault(r => r.Title == meal.Title);
                        if (recipe != null && !pinnedRecipes.Any(p => p.Recipe.Id == recipe.Id))
                        {
                            pinnedRecipes.Add(new PinnedRecipe { Recipe = recipe, Scale = meal.Scale ?? "1" });
                        }
                    }
                }

                foreach (var id in PinnedRecipeIds)
                {
                    var recipe = RecipeCollection.Instance.GetById(id);
                    if (recipe != null && !pinnedRecipes.Any(p => p.Recipe.Id == recipe.Id))
                    {
                        pinnedRecipes.Add(new PinnedRecipe { Recipe = recipe, Scale = RecipeCollection.Instance.GetRecipeScale(id) });
                    }
                }

                return pinnedRecipes;
            }
        }

        public bool IsPinned(string recipeId)
        {
            return PinnedRecipeIds.Contains(recipeId);
        }

        public void SetPinned(string recipeId, bool isPinned)
        {
            var ids = PinnedRecipeIds;
            ids.Remove(recipeId);
            if (isPinned)
            {
                ids.Insert(0, recipeId);
            }

            AppSettings.PinnedRecipeIds = string.Join(",", ids);
            PinnedRecipesCollectionUpdatedEvent?.Invoke();
        }
    }
}
