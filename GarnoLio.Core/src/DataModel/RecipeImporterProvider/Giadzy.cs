/*
 * Fills a recipe's title, ingredients and directions from page markup found by class name, then
 * awaits LoadOpenGraphImage as the last step. The title and ingredients are searched under
 * recipeNode, but the directions are searched across the whole document. Ingredients and
 * directions are only assigned when their container node is found.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Giadzy : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "giadzy.com";
            }
        }

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The class must equal "content-title" exactly, so class="content-title main" would
            // not match. With no match, Title is set to null.
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "content-title").Select(d => d.InnerText).FirstOrDefault();

            var ingredientNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients")).FirstOrDefault();
            if (ingredientNode != null)
            {
                // Contains both the Ingredients and Instructions - Let's split out the ones we want.
                var ingredients = ingredientNode.Descendants().SkipWhile(c => !c.InnerText.StartsWith("Ingredients:", StringComparison.CurrentCultureIgnoreCase)).Where(n => n.Name == "p").Select(n => CleanWhiteSpace(n.InnerText));
                // Descendants come in document order, so everything before the first node whose
                // text begins with "Ingredients:" (in any case) is dropped. Every p element after
                // that point is kept.
                recipe.Ingredients = ConvertListToSeparateLines(ingredients);
            }

            // It seems some recipes have them separated out in-line instead
            var recipeBody = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "formatted-content").FirstOrDefault();
            if (recipeBody != null)
            {
                var directions = recipeBody.Descendants("p").Select(n => n.InnerText);
                // Each paragraph becomes one numbered direction line after its whitespace is
                // cleaned.
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // A nice big image of the recipe is saved as open graph
            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
        }
    }
}
