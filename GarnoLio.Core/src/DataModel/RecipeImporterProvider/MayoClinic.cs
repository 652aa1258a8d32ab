using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// Importer for mayoclinic.org that reads the title, ingredients, directions and per-serving
    /// nutrition from the page.
    /// </summary>
    public class MayoClinic : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "mayoclinic.org";
            }
        }

        public override Task CustomParse(Uri uri, HtmlAgilityPack.HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // FirstOrDefault is dereferenced straight away, so a page without a "page-header" node
            // throws here.
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("page-header")).FirstOrDefault().Descendants("h1").Select(d => d.InnerText).FirstOrDefault();

            var recipesNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipes")).FirstOrDefault();
            if (recipesNode != null)
            {
                // Nodes are skipped until one whose text starts with "Ingredients". The first ol
                // after that holds the list. If there is no ol, FirstOrDefault returns null and
                // the ingredients are left as they are.
                var ingredients = recipesNode.Descendants().SkipWhile(c => !c.InnerText.StartsWith("Ingredients", StringComparison.CurrentCultureIgnoreCase)).Where(n => n.Name == "ol").FirstOrDefault()?.Descendants("li").Select(n => n.InnerText);
                if (ingredients != null)
                    recipe.Ingredients = ConvertListToSeparateLines(ingredients.Select(s => CleanWhiteSpace(s)));
            }

            // Similar to Ingredients above. However, there is no known div/class for directions
            var recipeBody = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipes")).FirstOrDefault();
            if (recipeBody != null)
            {
                // Skip(1) drops the "Directions" heading node itself. Every p after it becomes a
                // step, including any paragraphs that follow the directions.
                var directions = recipeBody.Descendants().SkipWhile(c => !c.InnerText.StartsWith("Directions", StringComparison.CurrentCultureIgnoreCase)).Skip(1).Where(n => n.Name == "p").Select(n => CleanWhiteSpace(n.InnerText));
                recipe.Directions = Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);
            }

            // There's typically an additional nutrition node that contains per serving nutrition details, much like Yummly or MasterCookNG. We'll try to parse that too (although quite brittle)
            var nutritionNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("r-nutrients")).FirstOrDefault();
            if (nutritionNode != null)
            {
                // The "Serving size: " prefix is cut off by its length. For example "Serving size:
                // 1 cup" gives "1 cup".
                recipe.NutServingSize = nutritionNode.Descendants().Where(c => c.InnerText.StartsWith("Serving size: ", StringComparison.CurrentCultureIgnoreCase)).Select(n => CleanWhiteSpace(n.InnerText.Substring("Serving size: ".Length))).FirstOrDefault();
                // The first li containing the label is matched, so labels must be specific enough.
                // For example "Total fat" and "Saturated fat" must not collide. No match ends in a
                // null value.
                Func<string, double?> calculateValue = (string s) => { return NutritionFormat.NutrtionValueFromStringInvariantCulture(ExtractFirstDecimalFromString(nutritionNode.Descendants("li").Where(c => c.InnerText.Contains(s)).Select(n => n.InnerText).FirstOrDefault()));  };
                recipe.NutCalories = calculateValue("Calories");
                recipe.NutTotalFat = calculateValue("Total fat");
                recipe.NutSaturatedFat = calculateValue("Saturated fat");
                recipe.NutCholesterol = calculateValue("Cholesterol");
                recipe.NutSodium = calculateValue("Sodium");
                recipe.NutTotalCarbohydrate = calculateValue("Total carbohydrate");
                recipe.NutDietaryFiber = calculateValue("Dietary fiber");
                recipe.NutSugars = calculateValue("Total sugars");
                recipe.NutProtein = calculateValue("Protein");
            }

            return Task.FromResult(true);
        }
    }
}
