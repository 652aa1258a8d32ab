/*
 * Fills a Recipe from a foodrecipesearch.com page: the title comes from "entry-title", ingredients
 * from the li items of the "td-arrow-list" block, and directions from the p elements of the post
 * body that come after a "Directions:" heading. The open graph image is loaded last.
 */
using GarnoLio.Core.Interface;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class FoodRecipeSearch : EmptyProvider
    {
        public override string Host => "foodrecipesearch.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, global::GarnoLio.Core.DataModel.Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "entry-title").Select(d => d.InnerText).FirstOrDefault();

            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "td-arrow-list").FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = global::GarnoLio.Core.Common.Utils.ConvertListToSeparateLines(ingredients.Select(s => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(s)));
            }

            var nodeDirections = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "td-post-content").FirstOrDefault();
            if (nodeDirections != null)
            {
                // SkipWhile walks descendants in document order and starts at the first node whose
                // text begins with "Directions:", ignoring case. For example, p "Intro", p
                // "Directions:", p "Mix" gives "Directions:" and "Mix", because the heading p
                // itself passes the p filter. If no node matches, directions are empty.
                var directions = nodeDirections.Descendants().SkipWhile(c => !c.InnerText.StartsWith("Directions:", StringComparison.CurrentCultureIgnoreCase)).Where(n => n.Name == "p").Select(n => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(n.InnerText));
                recipe.Directions = global::GarnoLio.Core.Common.Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);
            }

            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
        }
    }
}
