using System.Collections.Generic;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// What the recipe view page is opened with: the recipes to page through, the scale of each
    /// (null for the one last used) and the one to show first.
    /// </summary>
    public class RecipeViewPageNavigationParameters
    {
        public int RecipeIndex { get; set; }

        public List<string> RecipeIds { get; set; }

        public List<string> RecipeScales { get; set; }
    }

    /// <summary>
    /// The parts of a recipe as the view page shows them in tabs, and the single-page view as a whole.
    /// </summary>
    public enum RecipeViewTabId
    {
        Recipe,
        Overview,
        Ingredients,
        Directions,
        Notes,
        Nutrition,
        Photos,
        LinkedRecipes
    }
}
