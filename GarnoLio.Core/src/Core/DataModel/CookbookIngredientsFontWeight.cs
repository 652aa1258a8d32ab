/*
 * Defines the two ingredient font weights and a static two-item list pairing each with a localized
 * label.
 */
using System.Collections.Generic;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public enum CookbookIngredientsFontWeight
    {
        Normal,
        Bold,
    }

    public class CookbookIngredientsFontWeightItem
    {
        public CookbookIngredientsFontWeight Value { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Order matches the enum, Normal then Bold; the items are shared instances, so editing one
        /// changes it for every user.
        /// </summary>
        public static List<CookbookIngredientsFontWeightItem> AllItems = new List<CookbookIngredientsFontWeightItem>()
        {
            new CookbookIngredientsFontWeightItem
            {
                Value = CookbookIngredientsFontWeight.Normal,
                Description = AppResources.Cookbook_Ingredient_Font_Weight_Normal,
            },
            new CookbookIngredientsFontWeightItem
            {
                Value = CookbookIngredientsFontWeight.Bold,
                Description = AppResources.Cookbook_Ingredient_Font_Weight_Bold,
            }
        };
    }
}
