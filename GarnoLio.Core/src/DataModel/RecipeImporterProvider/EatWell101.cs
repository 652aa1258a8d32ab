/*
 * Pulls ingredients and directions from eatwell101.com markup, locating each section by a short
 * class token, "ing" or "dir", on the first element that carries it.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class EatWell101 : EmptyProvider
    {
        public override string Host { get { return "eatwell101.com"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Token matching means only an exact "ing" class counts; a class such as "ingredients"
            // does not match.
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ing")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                // Both li and p items are taken in document order, so a page that uses either form
                // yields one line per item.
                var ingredients = ingredientsNode.Descendants().Where(c => c.Name == "li" || c.Name == "p").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("dir")).FirstOrDefault();
            if (directionsNode != null)
            {
                // Directions are taken only from p elements; list items under the dir element are
                // ignored.
                var directions = directionsNode.Descendants("p").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
