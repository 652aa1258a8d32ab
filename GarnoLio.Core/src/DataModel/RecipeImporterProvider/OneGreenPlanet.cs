/*
 * Fills title, ingredients and directions for one host from elements under recipeNode. The title
 * is the first element whose class attribute equals "recope-title" exactly. Ingredients are the li
 * items in the element with class "recipe-ingredients", and directions are the li items in the
 * element marked itemprop="recipeInstructions". Ingredients become plain lines and directions
 * numbered lines.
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
    /// http://www.onegreenplanet.org/vegan-food-list/dairy-free-but-ill-never-eat-this-vegan-ice-cream-recipe-is-so-delicious/
    /// </summary>
    public class OneGreenPlanet : EmptyProvider
    {
        public override string Host { get { return "onegreenplanet.org"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // title
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recope-title").Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            var ingredientsContainer = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-ingredients").FirstOrDefault();
            // Both containers are matched by exact attribute value, and when one is missing, its
            // recipe field keeps its earlier value. Only Title becomes null when nothing matches.
            if (ingredientsContainer != null)
            {
                var ingredients = ingredientsContainer.Descendants("li").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);
            }

            // direction
            var directionsContainer = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeInstructions").FirstOrDefault();
            if (directionsContainer != null)
            {
                var directions = directionsContainer.Descendants("li").Select(s => Utils.CleanWhiteSpace(s.InnerText));
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // done
            await Task.FromResult(true);
        }
    }
}
