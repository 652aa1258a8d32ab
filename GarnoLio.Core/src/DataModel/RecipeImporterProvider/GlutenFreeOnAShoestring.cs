/*
 * Reads the title and ingredients from under recipeNode and the directions from the whole
 * document, each found by a class token, then awaits LoadOpenGraphImage last. Tokens come from
 * splitting the class attribute on spaces, so class="entry post-title" matches "post-title".
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class GlutenFreeOnAShoestring : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "glutenfreeonashoestring.com";
            }
        }

        public override async Task CustomParse(Uri uri, HtmlAgilityPack.HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Title Gets stripped out during processing. Not sure why
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("post-title")).Select(d => d.InnerText).FirstOrDefault();
            
            // Only the first element carrying the "ingredient-text" token is used, and each of its
            // p descendants becomes one cleaned line.
            var ingredientNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredient-text")).FirstOrDefault();
            if (ingredientNode != null)
            {
                var ingredients = ingredientNode.Descendants("p").Select(n => CleanWhiteSpace(n.InnerText));
                recipe.Ingredients = ConvertListToSeparateLines(ingredients);
            }

            // Not available in the recipe object, but all together in their own node
            var recipeBody = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("directions-list")).FirstOrDefault();
            // With no "directions-list" node, Directions keeps whatever value it already had.
            if (recipeBody != null)
            {
                var directions = recipeBody.Descendants("p").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // A nice big image of the recipe is saved as open graph
            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
        }
    }
}
