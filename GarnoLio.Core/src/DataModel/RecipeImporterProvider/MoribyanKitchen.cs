/*
 * Fills a Recipe from a page by finding elements through whole class tokens. The title and
 * servings come from recipeNode, and the ingredients come from items in the ingredients container
 * under recipeNode. The directions come from items in the instructions container, which is
 * searched across the whole document. Each ingredient and step is whitespace-cleaned before
 * joining, and no image is loaded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class MoribyanKitchen : EmptyProvider
    {
        public override string Host => "moribyankitchen.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants("h1").Select(d => d.InnerText).FirstOrDefault();
            // This takes the raw text of the first servings element with no whitespace cleanup. It
            // becomes null when no such element exists.
            recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-post-single-servings")).Select(d => d.InnerText).FirstOrDefault();

            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-post-single-ingredients-container")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-post-single-ingredient")).Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var instructionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-post-single-instructions-container")).FirstOrDefault();
            if (instructionsNode != null)
            {
                // Tokens are compared whole, so the container's own class
                // "recipe-post-single-instructions-container" never matches
                // "recipe-post-single-instruction". Only the step elements inside it do.
                var steps = instructionsNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-post-single-instruction")).Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
