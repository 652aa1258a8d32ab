/*
 * Sets the title, ingredients and directions for edmondscooking.co.nz pages, each taken from the
 * first element that carries the matching section class token. The ingredient and method sections
 * accept both li and p items, each cleaned of extra whitespace; ingredients become plain lines and
 * method steps become numbered lines.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class EdmondsCooking : EmptyProvider
    {
        public override string Host { get { return "edmondscooking.co.nz"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The title is the raw inner text of the first o-section__title element, not
            // whitespace-cleaned like the lists, and it is null if no such element exists.
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("o-section__title")).Select(d => d.InnerText).FirstOrDefault();
            
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("o-recipe__ingredients")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants().Where(n => n.Name == "li" || n.Name == "p").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("o-recipe__method")).FirstOrDefault();
            if (directionsNode != null)
            {
                // Descendants() walks the whole subtree in document order, so a p nested inside an
                // li is emitted as its own line right after that li, whose text already contains
                // it.
                var directions = directionsNode.Descendants().Where(n => n.Name == "li" || n.Name == "p").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
