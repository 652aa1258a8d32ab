/*
 * Fills ingredients and directions from one host's table-based layout, searching the whole
 * document by id; the title is not set here. Ingredients are the tr rows inside the element with
 * id "liste_ingredients", and directions are td cells inside "deroule_recette". A missing
 * container leaves that recipe field untouched.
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
    /// https://www.magimix.com/us/recipes/walnut-and-flaxseed-bread/
    /// </summary>
    public class Magimix : EmptyProvider
    {
        public override string Host { get { return "magimix.com"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // ingredients
            var ingredientsContainer = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("id", "") == "liste_ingredients").FirstOrDefault();
            if (ingredientsContainer != null)
            {
                // Each row's InnerText joins the text of all its cells, so one table row becomes
                // one ingredient line.
                var ingredients = ingredientsContainer.Descendants("tr").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);
            }

            // direction
            var deroule = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("id", "") == "deroule_recette").FirstOrDefault();
            if (deroule != null)
            {
                // Only cells whose class is exactly "steps" or "steps_title" are kept. Step
                // headings and steps therefore stay interleaved in page order within the single
                // list sent to the numbered-line converter.
                var directions = deroule.Descendants("td").Where(c => c.GetAttributeValue("class", "") == "steps" || c.GetAttributeValue("class", "") == "steps_title").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // done
            await Task.FromResult(true);
        }
    }
}
