/*
 * Reads title, ingredients and directions from the inherited recipeNode of a Microdata provider
 * without choosing a node itself. Ingredients mix recipeIngredient entries with h4 headings, and
 * directions come from paragraphs rather than list items; the method finishes synchronously.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class VegetarianTimes : Microdata
    {
        public override string Host => "vegetariantimes.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Title is replaced with null when no h1 carries itemprop "headline".
            recipe.Title = recipeNode.Descendants("h1").Where(c => c.GetAttributeValue("itemprop", "") == "headline").Select(n => n.InnerText).FirstOrDefault();

            // The class is split into tokens, so "m-detail--ingredients" may sit among other
            // classes on the element.
            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("m-detail--ingredients")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient" || c.Name == "h4").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeInstructions").FirstOrDefault();
            if (directionsNode != null)
            {
                // Each p under the recipeInstructions element becomes one unnumbered line, in page
                // order.
                var directions = directionsNode.Descendants().Where(n => n.Name.ToLower() == "p").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToSeparateLines(directions.Select(s => Utils.CleanWhiteSpace(s)));
            }

            return Task.FromResult(true);
        }
    }
}
