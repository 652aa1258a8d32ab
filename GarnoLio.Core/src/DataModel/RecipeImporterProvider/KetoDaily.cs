/*
 * Parses keto-daily.com pages by position rather than by class or id. The title is the page's
 * first h2. Each list is found by walking the document in order until a node's trimmed text starts
 * with the heading word ("Ingredients" or "Instructions", ignoring case), then taking the first ul
 * or ol from that point on.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class KetoDaily : EmptyProvider
    {
        public override string Host => "keto-daily.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // This is the first h2 anywhere in the document, with no further filtering.
            recipe.Title = htmlDoc.DocumentNode.Descendants("h2")
                                .FirstOrDefault()?
                                .InnerText ?? recipe.Title;

            // Container elements count as soon as their whole text begins with the word. If a
            // wrapper's text starts with "Ingredients", the search starts there, and the ul taken
            // may be one nested inside it.
            var ingredients = htmlDoc.DocumentNode.Descendants()
                                .SkipWhile(c => !c.InnerText.Trim().StartsWith("Ingredients", StringComparison.OrdinalIgnoreCase))
                                .Where(c => c.Name == "ul")
                                .FirstOrDefault();

            if (ingredients != null)
            {
                var ingredientsList = from i in ingredients.Descendants("li") select i.InnerText;
                recipe.Ingredients = ingredientsList.Select(s => s.CleanWhiteSpace()).ConvertListToSeparateLines();
            }

            // This search restarts from the document root, so the order of the two sections on the
            // page does not matter. If no "Instructions" text is found, SkipWhile leaves nothing
            // and Directions is not changed.
            var directions = htmlDoc.DocumentNode.Descendants()
                                .SkipWhile(c => !c.InnerText.Trim().StartsWith("Instructions", StringComparison.OrdinalIgnoreCase))
                                .Where(c => c.Name == "ol")
                                .FirstOrDefault();

            if (directions != null)
            {
                var directionsList = from d in directions.Descendants("li") select d.InnerText;
                recipe.Directions = directionsList.Select(s => s.CleanWhiteSpace()).ConvertListToNumberedLines(AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
