/*
 * Adds directions from the "rpDirections" list and parses nutrition from the JSON "nutrition"
 * field, treated as one string of label and value pieces. Serving size and each nutrient are found
 * by substring match on those pieces.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class PamperedChef : SchemaOrgJson
    {
        public override string Host => "pamperedchef.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Overwrites the inherited recipeNode with the document root, replacing any node
            // picked before this call.
            recipeNode = htmlDoc.DocumentNode;
            if (recipeNode != null)
            {
                var stepsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("id", "") == "rpDirections").FirstOrDefault();
                if (stepsNode != null)
                {
                    var steps = stepsNode.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                    recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
                }
            }

            // Nutrition
            var nutrition = ((JToken)json).SelectToken("nutrition");
            if (nutrition != null)
            {
                // The field must convert to a string; splitting on ',' and ':' turns "U.S.
                // nutrients per serving (1 cup): Calories 200, Total Fat 5g" into "U.S. nutrients
                // per serving (1 cup)", " Calories 200" and " Total Fat 5g".
                var nutritionItems = ((string)nutrition).Split(',', ':');

                // For that first piece, cutting the prefix leaves " (1 cup)", and trimming spaces
                // and then the parentheses gives "1 cup"; null if no piece has the prefix.
                recipe.NutServingSize = nutritionItems.Where(n => n.Contains("U.S. nutrients per serving")).Select(n => n.Substring("U.S. nutrients per serving".Length).Trim().TrimStart('(').TrimEnd(')')).FirstOrDefault();

                // Uses the first piece containing the label, or null if none; matching is a
                // case-sensitive substring, so "Fiber" also finds "Dietary Fiber".
                var getValFromString = new Func<string, double?>(s =>
                    nutritionItems.Where(n => n.Contains(s)).
                    Select(n => NutritionFormat.NutrtionValueFromStringInvariantCulture(Utils.ExtractFirstDecimalFromString(n))).
                    FirstOrDefault());

                recipe.NutCalories = getValFromString("Calories");
                recipe.NutTotalFat = getValFromString("Total Fat");
                recipe.NutSaturatedFat = getValFromString("Saturated Fat");
                recipe.NutCholesterol = getValFromString("Cholesterol");
                recipe.NutSodium = getValFromString("Sodium");
                recipe.NutTotalCarbohydrate = getValFromString("Carbohydrate");
                recipe.NutDietaryFiber = getValFromString("Fiber");
                recipe.NutSugars = getValFromString("Sugars");
                recipe.NutProtein = getValFromString("Protein");
            }

            return Task.FromResult(true);
        }
    }
}
