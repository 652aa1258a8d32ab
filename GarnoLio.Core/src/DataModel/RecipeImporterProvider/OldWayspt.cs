/*
 * Fills title, ingredients and directions for one host, searching under recipeNode. A single
 * ingredient paragraph may hold several ingredients separated by line breaks, so each paragraph is
 * split into one entry per non-blank line. Directions are every p and li inside the
 * "field-name-body" element, in page order, turned into numbered lines.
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
    /// http://www.oldwayspt.org/resources/recipes/cauliflower-and-white-bean-mash
    /// </summary>
    public class OldWayspt : EmptyProvider
    {
        public override string Host { get { return "oldwayspt.org"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // title
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "page-title").Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            var ingredientsContainer = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("field-name-field-ingredients")).FirstOrDefault();
            // The null-conditional gives null instead of throwing when no
            // "field-name-field-ingredients" element exists, and the check below then leaves
            // Ingredients unchanged.
            var ingredients = ingredientsContainer?.Descendants("p").Select(n => n.InnerText);
            if (ingredients != null)
            {
                // Example: a paragraph with text "1 cup beans\r\n2 cloves garlic" splits into "1
                // cup beans", "", "2 cloves garlic". The blank piece is dropped, giving two
                // ingredients; pieces equal to "<br />" after cleaning are dropped too.
                ingredients = ingredients.SelectMany(all => all.Split('\n', '\r').Select(d => Utils.CleanWhiteSpace(d)).Where(s => !string.IsNullOrWhiteSpace(s) && s != "<br />").Select(s => s) , (all, ingredient) => ingredient);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            // direction
            var directionsContainer = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("field-name-body")).FirstOrDefault();
            if (directionsContainer != null)
            {
                var directions = directionsContainer.Descendants().Where(n => n.Name == "p" || n.Name == "li").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // done
            await Task.FromResult(true);
        }
    }
}
