/*
 * Takes the ingredients and directions from elements nested in the first "instructions" container
 * under recipeNode, and replaces any earlier values of those two properties. When no such
 * container exists, the Recipe is left unchanged and a completed task is returned.
 */
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class OneHandedCooks : Microdata
    {
        public override string Host => "onehandedcooks.com.au";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var instructionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("instructions")).FirstOrDefault();
            if (instructionsNode != null)
            {
                // Ingredients are also searched inside the instructions container. Whole-token
                // matching keeps an "ingredients" or "instructions" class from counting as
                // "ingredient".
                var ingredients = instructionsNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredient")).Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

                // Descendants() does not include the container itself, so only nested
                // "instruction" elements become steps.
                var steps = instructionsNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("instruction")).Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            return Task.FromResult(true);
        }
    }
}
