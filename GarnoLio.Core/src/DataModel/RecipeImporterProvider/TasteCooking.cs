/*
 * Fills a Recipe from a tastecooking.com page. Ingredients come from microdata attributes and
 * directions from list items under a class-marked container. A photo is taken from the
 * twitter:image meta tag only when the recipe has none yet.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class TasteCooking : EmptyProvider
    {
        public override string Host => "tastecooking.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Every element whose itemprop is exactly recipeIngredient counts, in document order.
            // Unlike the directions below, Ingredients is assigned even when nothing matches.
            var ingredients = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient").Select(n => n.InnerText);
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

            var directions = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-body-directions")).FirstOrDefault();
            if (directions != null)
            {
                var lines = directions.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(lines.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // A photo already on the recipe is kept, and the meta lookup is skipped.
            if (recipe.Photo == null)
            {
                // Only the first twitter:image meta tag's content is used. A tag without content
                // gives an empty string, which skips the load.
                var src = htmlDoc.DocumentNode.Descendants("meta").Where(c => c.GetAttributeValue("name", "") == "twitter:image").Select(n => n.GetAttributeValue("content", "")).FirstOrDefault();
                if (!string.IsNullOrEmpty(src))
                {
                    await LoadImage(uri, recipe, loadImage, src);
                }
            }
        }
    }
}
