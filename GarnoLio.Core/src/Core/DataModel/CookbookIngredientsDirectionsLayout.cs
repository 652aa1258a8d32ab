/*
 * Lists the four ways ingredients and directions can be laid out, pairs each with a localized
 * label in a fixed four-item list, and offers a holder that ties one such item to a Cookbook.
 */
using System.Collections.Generic;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The two side-by-side layouts differ only in ingredient text alignment; the two stacked
    /// layouts place ingredients above directions, left-aligned or centred.
    /// </summary>
    public enum CookbookIngredientsDirectionsLayout
    {
        SideBySideIngredientsLeftAligned,
        SideBySideIngredientsRightAligned,
        TopBottomIngredientsLeftAligned,
        TopBottomIngredientsCentreAligned
    }

    public class CookbookIngredientsDirectionsLayoutItem
    {
        public CookbookIngredientsDirectionsLayout Value { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// One entry per enum value in declaration order, so the list index equals the enum's int
        /// value; the list is static and mutable, so all users share the same instances.
        /// </summary>
        public static List<CookbookIngredientsDirectionsLayoutItem> AllItems = new List<CookbookIngredientsDirectionsLayoutItem>()
        {
            new CookbookIngredientsDirectionsLayoutItem
            {
                Value = CookbookIngredientsDirectionsLayout.SideBySideIngredientsLeftAligned,
                Description = AppResources.Cookbook_Ingredients_Directions_Layout_Left_of_directions,
            },
            new CookbookIngredientsDirectionsLayoutItem
            {
                Value = CookbookIngredientsDirectionsLayout.SideBySideIngredientsRightAligned,
                Description = AppResources.Cookbook_Ingredients_Directions_Layout_Left_of_directions_right_justified,
            },
            new CookbookIngredientsDirectionsLayoutItem
            {
                Value = CookbookIngredientsDirectionsLayout.TopBottomIngredientsLeftAligned,
                Description = AppResources.Cookbook_Ingredients_Directions_Layout_Above_directions,
            },
            new CookbookIngredientsDirectionsLayoutItem
            {
                Value = CookbookIngredientsDirectionsLayout.TopBottomIngredientsCentreAligned,
                Description = AppResources.Cookbook_Ingredients_Directions_Layout_Above_directions_centered,
            }
        };
    }

    /// <summary>
    /// Pairs one layout item with a Cookbook, letting a single value carry both the choice and the
    /// cookbook it applies to.
    /// </summary>
    public class CookbookIngredientsDirectionsLayoutItemWithCookbook
    {
        public CookbookIngredientsDirectionsLayoutItem CookbookIngredientsDirectionsLayoutItem { get; set; }

        public Cookbook Cookbook { get; set; }
    }
}
