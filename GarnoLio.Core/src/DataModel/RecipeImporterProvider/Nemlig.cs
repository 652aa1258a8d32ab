/*
 * Fills title, ingredients and directions for one host. The title comes from the first element
 * under recipeNode with class exactly "recipe__title". Ingredients are table rows in the first
 * element anywhere in the document whose class list contains "recipe__ingredient". Directions are
 * paragraphs in the element with class exactly "recipe__instructions__text". Each text is
 * whitespace-cleaned before the line converters join it.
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
    /// https://www.nemlig.com/retsdetalje/aftensmad/oksekoeller-med-sovskandekorationer-med-kartofler
    /// </summary>
    public class Nemlig : EmptyProvider
    {
        public override string Host { get { return "nemlig.com"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // title
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe__title").Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            var ingredientsContainer = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe__ingredient")).FirstOrDefault();
            // The ingredient lookup splits the class attribute on spaces, so "recipe__ingredient
            // foo" matches, whereas the title and directions lookups need the attribute to equal
            // the name exactly.
            if (ingredientsContainer != null)
            {
                var ingredients = ingredientsContainer.Descendants("tr").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);
            }

            // direction
            var directionsContainer = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe__instructions__text").FirstOrDefault();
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
