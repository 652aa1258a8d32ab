/*
 * Fills a Recipe from a jamesmartinchef.co.uk page. The title is an element under recipeNode whose
 * whole class attribute is exactly "recipe-introduction-title". Ingredients come from the first
 * "recipe-ingredients" element in the whole document, including section titles, and directions
 * come from the paragraphs of the first "recipe-description" element.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class JamesMartinChef : EmptyProvider
    {
        public override string Host => "jamesmartinchef.co.uk";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // name
            recipe.Title = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("class", "") == "recipe-introduction-title").
                    Select(d => d.InnerText).
                    FirstOrDefault();

            // ingredients
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ')
                    .Contains("recipe-ingredients")).
                FirstOrDefault();
            // Divs with a "title" class token act as section headings and are interleaved in
            // document order with the li items. Entries whose text is empty or only whitespace are
            // dropped before cleaning, so they never become lines.
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants().
                    Where(c => (c.Name == "div" && c.GetAttributeValue("class", "").Split(' ')
                     .Contains("title")) || c.Name == "li")
                    .Select(n => n.InnerText).Where(s => !string.IsNullOrWhiteSpace(s));
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.
                    Select(s => Utils.CleanWhiteSpace(s)));
            }

            // directions
            var directionsNode = htmlDoc.DocumentNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ')
                    .Contains("recipe-description")).
                FirstOrDefault();
            // Each p under the first "recipe-description" element becomes a numbered step. If that
            // element is missing, Directions keeps its earlier value.
            if (directionsNode != null)
            {
                var directions = directionsNode.Descendants("p")
                   .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.
                    Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // The task is completed synchronously before it is returned.
            return Task.FromResult(true);
        }
    }
}
