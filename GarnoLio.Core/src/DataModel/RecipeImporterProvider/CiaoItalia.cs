/*
 * Fills a Recipe from a ciaoitalia.com page: the title from the element of class "fn", ingredients
 * from every element of class "ingredient", and directions from the innermost p or div elements of
 * the "directions" block, each cleaned of extra white space; the open graph image is loaded last.
 */
using GarnoLio.Core.Interface;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class CiaoItalia : EmptyProvider
    {
        public override string Host => "ciaoitalia.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, global::GarnoLio.Core.DataModel.Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "fn").Select(d => d.InnerText).FirstOrDefault();

            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredient").Select(n => n.InnerText);
            recipe.Ingredients = global::GarnoLio.Core.Common.Utils.ConvertListToSeparateLines(ingredients.Select(s => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(s)));

            var directionNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "directions").FirstOrDefault();
            if (directionNode != null)
            {
                // Both p and div elements are taken, but only innermost ones, so a div holding
                // a p gives its text once.
                var directions = directionNode.Descendants().Where(c => (c.Name.ToLower() == "p" || c.Name.ToLower() == "div") && !c.Descendants().Any(d => d.Name.ToLower() == "p" || d.Name.ToLower() == "div")).Select(n => n.InnerText);
                // Example: <div class="directions"><div><p>Boil</p></div><div>Drain</div></div>
                // gives "Boil" from the p and "Drain" from the second div, while the first div is
                // skipped because it holds a p.
                recipe.Directions = global::GarnoLio.Core.Common.Utils.ConvertListToNumberedLines(directions.Select(s => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
        }
    }
}
