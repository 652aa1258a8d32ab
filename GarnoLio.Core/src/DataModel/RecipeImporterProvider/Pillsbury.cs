/*
 * Importer for pillsbury.com on the microdata parser that rebuilds numbered directions from the
 * steps section and sets the serving size from recipeYield microdata.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Pillsbury : Microdata
    {
        public override string Host => "pillsbury.com";

        public override bool AddDirectionLineNumbers => true;

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The section is matched by one class among several, since the attribute is split on
            // spaces, while step descriptions below need an exact class match.
            HtmlNode directionsSection = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipeStepsSection")).FirstOrDefault();
            if (directionsSection != null)
            {
                var directions = directionsSection.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipePartStepDescription").Select(n => n.InnerText.CleanWhiteSpace());
                recipe.Directions = directions.ConvertListToNumberedLines(AddDirectionLineNumbers);
            }

            // itemprop is compared ignoring case, and elements with an empty or missing content
            // attribute are skipped, so the first recipeYield with a value wins; if none has one,
            // ServingSize becomes null.
            recipe.ServingSize = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "").Equals("recipeYield", StringComparison.OrdinalIgnoreCase) && c.GetAttributeValue("content", "") != string.Empty).Select(d => d.Attributes["content"].Value).FirstOrDefault();

            return Task.FromResult(true);
        }
    }
}
