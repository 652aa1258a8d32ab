/*
 * Extends the microdata-based importer for one host by rebuilding the directions from page markup
 * found inside the inherited recipeNode.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class DeliaOnline : Microdata
    {
        public override string Host => "deliaonline.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Takes the first descendant marked either by itemprop recipeInstructions or by id
            // instructions; both checks ignore case, and the first match in document order wins.
            var directionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "").Equals("recipeInstructions", StringComparison.OrdinalIgnoreCase)
                || c.GetAttributeValue("id", "").Equals("instructions", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            if (directionsNode != null)
            {
                var directions_List = directionsNode.Descendants().Where(n => n.Name.ToLower() == "p" || n.GetAttributeValue("class", "") == "recipe-setTitle")
                    .Select(n => n.InnerText);
                // Each paragraph or set-title element becomes one cleaned line; numbering follows
                // the inherited AddDirectionLineNumbers value, since this class does not override
                // it.
                recipe.Directions = Utils.ConvertListToNumberedLines(directions_List.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            return Task.FromResult(true);

        }
    }
}
