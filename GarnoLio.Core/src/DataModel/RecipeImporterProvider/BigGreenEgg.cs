/*
 * Fills a Recipe from a biggreenegg.com page: the title and every element of class "ingredient"
 * come from recipeNode, and directions come from the p elements of the first "instructions" block
 * in the whole document, each text cleaned of extra white space; the open graph image is loaded
 * last.
 */
using GarnoLio.Core.DataModel; using GarnoLio.Core.Interface;
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class BigGreenEgg : EmptyProvider
    {
        public override string Host => "biggreenegg.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "entry-title").Select(d => d.InnerText).FirstOrDefault();

            // Unlike directions, ingredients have no null guard, so when nothing matches an empty
            // sequence is still converted and assigned.
            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredient").Select(n => n.InnerText);
            recipe.Ingredients = global::GarnoLio.Core.Common.Utils.ConvertListToSeparateLines(ingredients.Select(s => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(s)));

            var directionNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "instructions").FirstOrDefault();
            if (directionNode != null)
            {
                var directions = directionNode.Descendants("p").Select(n => n.InnerText);
                recipe.Directions = global::GarnoLio.Core.Common.Utils.ConvertListToNumberedLines(directions.Select(s => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
        }       
    }
}
