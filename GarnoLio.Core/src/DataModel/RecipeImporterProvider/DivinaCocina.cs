/*
 * Reads the ingredients and directions for divinacocina.hola.com from the inherited recipeNode
 * rather than the whole document. The first ul in it holds the ingredients and the first ol holds
 * the directions.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class DivinaCocina : Microdata
    {
        public override string Host { get { return "divinacocina.hola.com"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Only the first ul in document order is used, so any unordered list placed before the
            // ingredients would be taken instead.
            var ingredientsNode = recipeNode.Descendants("ul").FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode.Descendants("ol").FirstOrDefault();
            if (directionsNode != null)
            {
                // Each li under the ol becomes one numbered direction line, including the li
                // elements of nested lists.
                var directions = directionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
