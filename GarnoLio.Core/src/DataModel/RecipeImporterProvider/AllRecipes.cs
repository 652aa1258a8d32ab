/*
 * Importer for allrecipes.com built on the microdata parser with numbered directions; its custom
 * step only replaces the recipe title.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class AllRecipes : Microdata
    {
        public override string Host => "allrecipes.com";

        public override bool AddDirectionLineNumbers => true;

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Searches the whole page, not just the recipe node, and reads the content attribute
            // of the first og:title tag; with no such tag the title becomes null.
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("property", "") == "og:title").Select(n => n.GetAttributeValue("content", "")).FirstOrDefault();

            return Task.FromResult(true);
        }
    }
}
