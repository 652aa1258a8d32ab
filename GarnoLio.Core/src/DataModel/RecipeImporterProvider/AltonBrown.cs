/*
 * Fills a Recipe from an altonbrown.com page by searching recipeNode for elements with exact class
 * values: the title, the yield, an ingredient list and a direction list that is converted to
 * numbered lines. If either list is missing, the recipe's existing Ingredients or Directions stay
 * untouched, and no image is loaded.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class AltonBrown : EmptyProvider
    {
        public override string Host { get { return "altonbrown.com"; } }

        public override System.Threading.Tasks.Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The class must equal the whole attribute, so class="page__title large" would not
            // match. With no match, FirstOrDefault gives null and Title becomes null.
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "page__title").Select(d => d.InnerText).FirstOrDefault();
            recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-yield").Select(d => d.InnerText).FirstOrDefault();

            var ingredientsNode = recipeNode.Descendants("ul").Where(c => c.GetAttributeValue("class", "") == "ingredient-ul").FirstOrDefault();
            if(ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode.Descendants("ol").Where(c => c.GetAttributeValue("class", "") == "direction-ol").FirstOrDefault();
            if (directionsNode != null)
            {
                var directions = directionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // Nothing is awaited here, so an already completed task is returned.
            return System.Threading.Tasks.Task.FromResult<bool>(true);
        }
    }
}
