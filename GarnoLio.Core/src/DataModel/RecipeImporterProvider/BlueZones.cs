/*
 * Fills a recipe's title, ingredients and directions from HTML under recipeNode. The first h1
 * gives the title, p items of the recipe-ingredients element become lines, and li items of the
 * recipe-directions element become numbered steps. Each list is set only when its element is
 * found.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    // https://www.bluezones.com
    public class BlueZones : EmptyProvider
    {
        public override string Host => "bluezones.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants("h1").Select(d => d.InnerText).FirstOrDefault();

            // Splitting the class attribute on spaces also matches an element carrying other
            // classes, e.g. class="wrap recipe-ingredients".
            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredientList = ingredientsNode.Descendants("p").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredientList.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-directions")).FirstOrDefault();
            if (directionsNode != null)
            {
                var directioonList = directionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directioonList.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // Nothing here awaits, so an already completed task is returned.
            return Task.FromResult(true);
        }
    }
}
