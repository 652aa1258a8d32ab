/*
 * Reads nine nutrition values for wholefoodsmarket.com from the microdata under recipeNode and
 * stores them on the recipe. Directions are not set here. Each value comes from the first element
 * whose itemprop matches the property name, is reduced to its first decimal, and is then converted
 * by NutritionFormat.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class WholeFoodsMarket : SchemaOrgJson
    {
        public override string Host { get { return "wholefoodsmarket.com"; } }

        /// <summary>
        /// Forces the flag to true for this host. CustomParse does not read it, so the override
        /// matters only to code that does.
        /// </summary>
        public override bool AddDirectionLineNumbers { get { return true; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // FirstOrDefault yields null when no element has the itemprop, and that null is what
            // ExtractFirstDecimalFromString receives.
            Func<string, double?> getNutritionFromPath = (String s) =>
            {
                // Usually of the format "nn g" or "nn mg" or "nn calories"
                return NutritionFormat.NutrtionValueFromStringInvariantCulture(
                    recipeNode.Descendants().
                        Where(c => c.GetAttributeValue("itemprop", "").Equals(s, StringComparison.OrdinalIgnoreCase) ).      // Case-insensitive match
                        Select(n => n.InnerText).
                        FirstOrDefault().
                        ExtractFirstDecimalFromString()
                );
            };

            // Nutrition
            recipe.NutCalories = getNutritionFromPath("calories");
            recipe.NutTotalFat = getNutritionFromPath("fatContent");
            recipe.NutSaturatedFat = getNutritionFromPath("saturatedFatContent");
            recipe.NutCholesterol = getNutritionFromPath("cholesterolContent");
            recipe.NutSodium = getNutritionFromPath("sodiumContent");
            recipe.NutTotalCarbohydrate = getNutritionFromPath("carbohydrateContent");
            recipe.NutDietaryFiber = getNutritionFromPath("fiberContent");
            recipe.NutSugars = getNutritionFromPath("sugarContent");
            // Each call rescans all descendants of recipeNode, so the nine properties mean nine
            // full walks.
            recipe.NutProtein = getNutritionFromPath("proteinContent");

            return Task.FromResult(true);
        }
    }
}
