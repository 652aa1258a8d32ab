/*
 * Fills the title, serving size, ingredients and directions for vegsoc.org pages from recipeNode,
 * matching elements by whole class tokens. No container is checked first, so when nothing matches,
 * the empty sequences are still passed to the Utils converters.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class VegSoc : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "vegsoc.org";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants("h1")
                .Select(d => d.InnerText).FirstOrDefault();

            recipe.ServingSize = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-meta-snippet--serves"))
                .Select(d => d.InnerText).FirstOrDefault();

            // ingredients include meal part headings
            var ingredients = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients-list__item") ||
                            c.GetAttributeValue("class", "").Split(' ').Contains("ingredients-list__meal-part-heading"))
                .Select(n => n.InnerText);
            // Items and meal-part headings are matched in one traversal, so each heading stays
            // above its own items in document order; this text goes in without CleanWhiteSpace.
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);

            // Each method-list__item element becomes one step.
            var directions = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("method-list__item"))
                .Select(n => n.InnerText);
            recipe.Directions = Utils.ConvertListToNumberedLines(
                directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);

            return Task.FromResult(true);
        }
    }
}
