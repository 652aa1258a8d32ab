using System.Collections.Generic;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The recipes of one course or category, as the home and course pages list them.
    /// </summary>
    public class RecipeGroup
    {
        public RecipeGroupType RecipeGroupType { get; set; }

        /// <summary>
        /// The course or category name.
        /// </summary>
        public string Title { get; set; }

        public List<Recipe> Recipes { get; set; }

        /// <summary>
        /// The group's recipes that have a photo; null when none has.
        /// </summary>
        public List<Recipe> RecipesWithImages { get; set; }
    }
}
