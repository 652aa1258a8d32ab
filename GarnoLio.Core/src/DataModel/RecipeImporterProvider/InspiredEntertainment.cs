/*
 * Reads inspiredentertainment.com recipe pages. The title comes from an h3 carrying the "title"
 * class, and the ingredients from the li items of the first "recipe__ingredients" element.
 * Directions are not located by their own marker: the code climbs to that ingredients block's
 * parent and reads every paragraph beneath it, splitting each one into lines.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class InspiredEntertainment : EmptyProvider
    {
        public override string Host => "inspiredentertainment.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Only h3 elements are searched, and the first one with a "title" class token wins.
            recipe.Title = htmlDoc.DocumentNode.Descendants("h3")
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("title"))
                                .FirstOrDefault()?
                                .InnerText ?? recipe.Title;

            var ingredients = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe__ingredients"))
                                .FirstOrDefault();

            if (ingredients != null)
            {
                var ingredientsList = from i in ingredients.Descendants("li") select i.InnerText;
                recipe.Ingredients = ingredientsList.Select(s => s.CleanWhiteSpace()).ConvertListToSeparateLines();
            }

            // This repeats the ingredients lookup and then moves up one level, so the directions
            // depend on the same class existing. Without it, Directions stays untouched.
            var directions = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe__ingredients"))
                                .FirstOrDefault()?
                                .ParentNode;

            if (directions != null)
            {
                // Each paragraph is split on newline, so a paragraph holding "Mix.\nBake." yields
                // two steps, "Mix." and "Bake.". Paragraphs inside the ingredients block are also
                // descendants of this parent, so they are read here too.
                var directionsList = from d in directions.Descendants("p") from dl in d.InnerText.Split('\n') select dl;
                recipe.Directions = directionsList.Select(s => s.CleanWhiteSpace()).ConvertListToNumberedLines(AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
