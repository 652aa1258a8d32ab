/*
 * Fills a Recipe's ingredients and directions from a mymarketkitchen.com.au page, finding each
 * section by a bold label instead of a class. CustomParse looks within recipeNode for the strong
 * element whose text is INGREDIENTS or METHOD, takes that element's parent, and turns the li items
 * below the parent into lines.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class MyMarketKitchen : EmptyProvider
    {
        public override string Host
        {
            get { return "mymarketkitchen.com.au"; }
        }
        /// <summary>
        /// The label text must match exactly, including case. If the label or its parent is
        /// missing, the field keeps whatever value it had before.
        /// </summary>
        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            //Ingredients
            HtmlNode node = recipeNode.Descendants("strong")
                .Where(c => c.InnerText == "INGREDIENTS")
                .FirstOrDefault()?.ParentNode;
            if (node != null)
            {
                var ingredients = node.Descendants()
                .Where(n => n.Name.ToLower() == "li")
                .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            //Directions
            node = recipeNode.Descendants("strong")
                .Where(c => c.InnerText == "METHOD")
                .FirstOrDefault()?.ParentNode;
            if (node != null)
            {
                var directions = node.Descendants()
                .Where(n => n.Name.ToLower() == "li")
                .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), this.AddDirectionLineNumbers);
            }

            // Nothing here is awaited, so an already completed Task is returned.
            return Task.FromResult(true);
        }
    }
}
