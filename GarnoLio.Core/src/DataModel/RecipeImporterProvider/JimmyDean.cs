/*
 * Fills a recipe's title, ingredients and directions from one host's page by searching under
 * recipeNode. The first h1 gives the title, and the li items inside the first element whose class
 * list holds "recipe-ingredients" or "recipe-directions" become the lines. Ingredients become
 * plain lines, and directions go through the numbered-line converter.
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
    /// https://www.jimmydean.com/recipes/chili-verde-pulled-pork-lettuce-wraps
    /// </summary>
    public class JimmyDean : EmptyProvider
    {
        public override string Host { get { return "jimmydean.com"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // title
            recipe.Title = recipeNode.Descendants("h1").Select(n => n.InnerText).FirstOrDefault();

            // ingredients
            var ingredientsContainer = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients")).FirstOrDefault();
            // The class attribute is split on spaces and matched as a token, so
            // class="recipe-ingredients col" still matches. With no such element, Ingredients
            // keeps its earlier value, whereas Title above is set to null when the page has no h1.
            if(ingredientsContainer != null)
            {
                var ingredients = ingredientsContainer.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            // direction
            var directionsContainer = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-directions")).FirstOrDefault();
            if (directionsContainer != null)
            {
                var directions = directionsContainer.Descendants("li").Select(n => n.InnerText);
                // AddDirectionLineNumbers is handed to the converter unchanged; each li's text is
                // whitespace-cleaned before it is joined.
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // done
            await Task.FromResult(true);
        }
    }
}
