/*
 * Replaces the ingredients and directions for everydaydishes.com with the li items found under the
 * first elements classed wpurp-recipe-ingredients and wpurp-recipe-instructions.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class EverydayDishes : Microdata
    {
        public override string Host { get { return "everydaydishes.com"; } }

        /// <summary>
        /// The two sections are independent: if one container is missing, only that field keeps
        /// whatever value it had before this call.
        /// </summary>
        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("wpurp-recipe-ingredients")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                // Every li at any depth counts, so the items of a nested list come out as separate
                // lines.
                var ingredients = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("wpurp-recipe-instructions")).FirstOrDefault();
            if (directionsNode != null)
            {
                var directions = directionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // Parsing runs synchronously, so an already-completed task is returned for callers
            // that await it.
            return Task.FromResult(true);
        }
    }
}
