/*
 * Fills a Recipe's title, ingredients and numbered directions from a southbeachdiet.com page,
 * searching the whole document rather than recipeNode. It sets no serving size and no image, and
 * it completes synchronously.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class SouthbeachDiet : EmptyProvider
    {
        public override string Host { get { return "southbeachdiet.com"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants("h1").Where(c => c.GetAttributeValue("class", "") == "entry-title").Select(d => d.InnerText).FirstOrDefault();

            // The first element with an ingredients class token wins. Descendants("li") also
            // returns nested list items, whose text already appears inside their parent item's
            // InnerText.
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            // When no directions container exists, Directions keeps whatever value it had before.
            var directionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("directions")).FirstOrDefault();
            if (directionsNode != null)
            {
                var directions = directionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // Nothing here is awaited, so a completed task is returned.
            return System.Threading.Tasks.Task.FromResult<bool>(true);
        }
    }
}
