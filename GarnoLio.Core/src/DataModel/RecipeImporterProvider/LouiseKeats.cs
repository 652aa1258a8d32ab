/*
 * Reads one host's recipe layout. The title comes from the first element under recipeNode whose
 * class is exactly "sqz-entry_title". Ingredients and directions are the p paragraphs inside the
 * first "sqz-ingredients" and "sqz-methods" elements found anywhere in the whole document, not
 * just under recipeNode. Each paragraph's text is whitespace-cleaned; ingredients become plain
 * lines and directions numbered lines.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{

    /// <summary>
    /// https://www.louisekeats.com/fudgy-no-bake-protein-brownies/
    /// </summary>
    public class LouiseKeats : EmptyProvider
    {
        public override string Host { get { return "louisekeats.com"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // title
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "sqz-entry_title").Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            HtmlNode ingredientNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "sqz-ingredients").FirstOrDefault();
            // The class is compared as the whole attribute, so class="sqz-ingredients extra" is
            // not found and Ingredients stays unchanged. Title, by contrast, is overwritten with
            // null when no title element matches.
            if (ingredientNode != null)
            {
                var ingredients = ingredientNode.Descendants("p").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);
            }

            // directions
            HtmlNode directionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "sqz-methods").FirstOrDefault();
            if (directionsNode != null)
            {
                var directions = directionsNode.Descendants("p").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            // done
            await Task.FromResult(true);
        }
    }
}
