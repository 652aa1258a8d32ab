/*
 * Fills ingredients and directions from a spadellandia.it page, building on SchemaOrgJson rather
 * than EmptyProvider. Each is replaced only when its container, found by class token, exists.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Spadellandia : SchemaOrgJson
    {
        public override string Host => "spadellandia.it";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {

            // The match is on the exact token "ingredient", so an element whose class is only
            // "ingredients" is not selected.
            var ingredients = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredient")).FirstOrDefault();
            if (ingredients != null)
            {
                var lines = ingredients.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(lines.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("instructions")).FirstOrDefault();
            if (directions != null)
            {
                // Each paragraph is trimmed, loses all leading bullets, and is trimmed again, so "
                // • Boil water " becomes "Boil water" before CleanWhiteSpace runs.
                var lines = directions.Descendants("p").Select(n => n.InnerText.Trim().TrimStart('•').Trim());
                recipe.Directions = Utils.ConvertListToNumberedLines(lines.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
