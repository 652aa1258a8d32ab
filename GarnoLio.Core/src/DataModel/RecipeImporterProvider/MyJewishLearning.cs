/*
 * Fills title, ingredients and directions for one host. The title is the first itemprop="headline"
 * element under recipeNode. Ingredients and directions are the p paragraphs inside the elements
 * with id "ingredients" and "directions", looked up across the whole document. Paragraph texts are
 * whitespace-cleaned; ingredients go out as plain lines and directions as numbered lines.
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
    /// https://www.myjewishlearning.com/recipe/stuffed-cabbage-sweet-sour/
    /// </summary>
    public class MyJewishLearning : EmptyProvider
    {
        public override string Host { get { return "myjewishlearning.com"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // title
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "headline").Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            var ingredientsContainer = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("id", "") == "ingredients").FirstOrDefault();
            // When either id is absent, that field is left as it was, but Title is overwritten
            // with null when no headline element exists.
            if (ingredientsContainer != null)
            {
                var ingredients = ingredientsContainer.Descendants("p").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);
            }

            // direction
            var directionsContainer = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("id", "") == "directions").FirstOrDefault();
            if (directionsContainer != null)
            {
                var directions = directionsContainer.Descendants("p").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // done
            await Task.FromResult(true);
        }
    }
}
