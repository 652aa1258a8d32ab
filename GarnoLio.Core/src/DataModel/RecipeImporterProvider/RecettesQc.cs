/*
 * Fills a Recipe from a recettes.qc.ca page by finding container elements by class token, then
 * reading the title heading, the ingredient list items and the direction paragraphs from them.
 * Each field is replaced only when its source element exists, so anything already on the recipe is
 * kept when the page lacks that section.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class RecettesQc : EmptyProvider
    {
        public override string Host => "recettes.qc.ca";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The class attribute is split on spaces and must match a whole token, so
            // "recipe-header main" matches but "recipe-header-top" does not. The first match's
            // first h1 gives the title.
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-header")).FirstOrDefault()?.Descendants("h1").FirstOrDefault()?.InnerText ?? recipe.Title;


            var ingredients = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")).FirstOrDefault();
            if (ingredients != null)
            {
                // Names are lowered before comparing, and Descendants walks the whole subtree, so
                // nested list items are included too.
                var lines = ingredients.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(lines.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("method")).FirstOrDefault();
            if (directions != null)
            {
                var lines = directions.Descendants().Where(n => n.Name.ToLower() == "p").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(lines.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            // No asynchronous work happens here, so an already completed task is returned.
            return Task.FromResult(true);
        }
    }
}
