/*
 * Fills a Recipe from a creamette.com page: the title and serving size come from recipeNode, and
 * ingredients come from elements of class "recipe_ingredients". Directions come from the text of
 * the first block whose class list includes "cooking_directions", one direction per text line. The
 * open graph image is loaded last.
 */
using GarnoLio.Core.Interface;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Creamette : EmptyProvider
    {
        public override string Host => "creamette.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, global::GarnoLio.Core.DataModel.Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "food_descrption").Select(d => d.InnerText).FirstOrDefault();
            recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("id", "") == "Content_ctl00_lblServes").Select(d => d.InnerText).FirstOrDefault();

            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe_ingredients").Select(n => n.InnerText);
            recipe.Ingredients = global::GarnoLio.Core.Common.Utils.ConvertListToSeparateLines(ingredients.Select(s => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(s)));

            // Splitting the class attribute on spaces lets the block match when it also carries
            // other classes, e.g. "box cooking_directions"; with no match, ?. yields null and
            // directions are skipped.
            var directionNodeText = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("cooking_directions")).FirstOrDefault()?.InnerText;
            if (directionNodeText != null)
            {
                // Splitting on both '\n' and '\r' turns each "\r\n" into an extra empty piece,
                // which the blank filter drops, along with any line that is literally "<br />".
                var directions = directionNodeText
                    .Split(new char[] { '\n', '\r' })
                    .Select(d =>
                        global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(d)
                    )
                    .Where(s => !string.IsNullOrWhiteSpace(s) && s != "<br />")
                    .Select(s => s)
                    .Select(direction =>
                        direction
                    );
                recipe.Directions = global::GarnoLio.Core.Common.Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);
            }

            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
        }
    }
}
