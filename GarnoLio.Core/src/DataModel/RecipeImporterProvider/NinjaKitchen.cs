/*
 * Parses pages on this Host using itemprop attributes for the ingredients and the instructions,
 * and a class token for the title. No image is loaded, and nothing is awaited.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class NinjaKitchen : EmptyProvider
    {
        public override string Host => "ninjakitchen.eu";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-title")).Select(d => d.InnerText).FirstOrDefault();

            // Each element whose itemprop is exactly "recipeIngredient" gives one line, and with
            // no matches the empty result still replaces Ingredients.
            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient").Select(n => n.InnerText);
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

            // Only li elements under the first recipeInstructions element become numbered steps.
            var instructionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeInstructions").FirstOrDefault();
            if (instructionsNode != null)
            {
                var instructions = instructionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(instructions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // The method is not async, so it returns a completed task after all fields have been
            // set synchronously.
            return Task.FromResult(true);
        }
    }
}
