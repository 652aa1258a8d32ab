/*
 * Importer for bbc.com pages that uses the Schema.org JSON parser with numbered directions, then
 * rebuilds the ingredient list from the HTML inside the recipe node.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class BBCFood : SchemaOrgJson
    {
        public override string Host => "bbc.com";

        public override bool AddDirectionLineNumbers => true;

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The class attribute is split on spaces, so an element matches when any one of its
            // classes is a list item or a sub-heading; Descendants walks in document order, so
            // each sub-heading stays above its items.
            IEnumerable<string> ingredients = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients__list-item") || c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients__sub-heading")).Select(all => all.InnerText.CleanWhiteSpace());
            recipe.Ingredients = ingredients.ConvertListToSeparateLines();

            return Task.FromResult(true);
        }
    }
}
