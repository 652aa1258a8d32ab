using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Finds the recipes the view page pages through: the current one and its neighbours in the
    /// list it was opened with, skipping ids whose recipe no longer exists.
    /// </summary>
    public static class RecipeViewDataModel
    {
        /// <summary>
        /// How many recipes either side of the chosen one the view page keeps to page through.
        /// </summary>
        public const int MaximumRecipesEitherSide = 100;

        public static readonly TimeSpan AddCurrentRecipeToRecentlyViewedRecipesTimeSpan = TimeSpan.FromSeconds(3);

        public static readonly TimeSpan ShowNextPrevRecipeButtonsTimeSpan = TimeSpan.FromSeconds(3);

        public static readonly TimeSpan NextPrevRecipeButtonsFadeOutTimeSpan = TimeSpan.FromMilliseconds(500);

        /// <summary>
        /// Trims the lists to a window around the chosen recipe and gives its index in the window.
        /// </summary>
        public static void GetMaximumAllowedRecipeIds(int recipeIndex, List<string> recipeIds, List<string> recipeScales,
            out int newRecipeIndex, out List<string> newRecipeIds, out List<string> newRecipeScales)
        {
            int first = Math.Max(0, recipeIndex - MaximumRecipesEitherSide);
            int count = Math.Min(recipeIds.Count, recipeIndex + MaximumRecipesEitherSide + 1) - first;
            newRecipeIndex = recipeIndex - first;
            newRecipeIds = recipeIds.GetRange(first, count);
            newRecipeScales = recipeScales.GetRange(first, count);
        }

        public static Recipe GetCurrentRecipe(int recipeIndex, List<string> recipeIds, List<string> recipeScales, out string scale)
        {
            return GetRecipe(recipeIndex, recipeIds, recipeScales, out scale);
        }

        /// <summary>
        /// The nearest existing recipe before the index, or null at the start.
        /// </summary>
        public static Recipe GetPreviousRecipe(int recipeIndex, List<string> recipeIds, List<string> recipeScales, out string scale, out int previousIndex)
        {
            for (previousIndex = recipeIndex - 1; previousIndex >= 0; previousIndex--)
            {
                var recipe = GetRecipe(previousIndex, recipeIds, recipeScales, out scale);
                if (recipe != null)
                {
                    return recipe;
                }
            }

            scale = null;
            return null;
        }

        /// <summary>
        /// The nearest existing recipe after the index, or null at the end.
        /// </summary>
        public static Recipe GetNextRecipe(int recipeIndex, List<string> recipeIds, List<string> recipeScales, out string scale, out int nextIndex)
        {
            for (nextIndex = recipeIndex + 1; nextIndex < recipeIds.Count; nextIndex++)
            {
                var recipe = GetRecipe(nextIndex, recipeIds, recipeScales, out scale);
                if (recipe != null)
                {
                    return recipe;
                }
            }

            scale = null;
            return null;
        }

        /// <summary>
        /// A recipe given no scale is shown at the scale it was last viewed at.
        /// </summary>
        private static Recipe GetRecipe(int index, List<string> recipeIds, List<string> recipeScales, out string scale)
        {
            var recipe = RecipeCollection.Instance.GetById(recipeIds[index]);
            scale = recipeScales?.ElementAtOrDefault(index) ?? (recipe != null ? RecipeCollection.Instance.GetRecipeScale(recipe.Id) : null);
            return recipe;
        }
    }
}
