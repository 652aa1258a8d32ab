/*
 * Reads ingredients and directions from kyounoryouri.jp pages and leaves the title and serving
 * size untouched. Ingredients come from the element with id "ingredients_list", and directions
 * from the first element carrying the "detail-recipe-howto" class.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Kyounoryouri : EmptyProvider
    {
        public override string Host => "kyounoryouri.jp";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var ingredients = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("id", "") == "ingredients_list")
                                .FirstOrDefault();

            if (ingredients != null)
            {
                // Only dt elements are read, so any sibling dd elements in the same definition
                // list are not included in the ingredient lines.
                var ingredientsList = from i in ingredients.Descendants("dt") select i.InnerText;
                recipe.Ingredients = ingredientsList.Select(s => s.CleanWhiteSpace()).ConvertListToSeparateLines();
            }

            var directions = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("detail-recipe-howto"))
                                .FirstOrDefault();

            if (directions != null)
            {
                // Each paragraph under the how-to block becomes one step, in page order.
                var directionsList = from d in directions.Descendants("p") select d.InnerText;
                recipe.Directions = directionsList.Select(s => s.CleanWhiteSpace()).ConvertListToNumberedLines(AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
