/*
 * Sets numbered directions for 12tomatoes.com from li elements marked itemprop "instruction"
 * inside the first matching container under the inherited recipeNode.
 */
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class TwelveTomatoes : Microdata
    {
        public override string Host => "12tomatoes.com";

        public override Task CustomParse(System.Uri uri, HtmlAgilityPack.HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var directionsNode = recipeNode.Descendants()
                .Where(c =>
                    c.GetAttributeValue("itemtype", "").Equals("https://schema.org/recipeInstructions", System.StringComparison.OrdinalIgnoreCase)
                    || c.GetAttributeValue("id", "").Equals("instructions", System.StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();
            if(directionsNode != null)
            {
                var directions = directionsNode.Descendants("li")
                    .Where(n => n.GetAttributeValue("itemprop", "") == "instruction")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    directions.Select(s => Utils.CleanWhiteSpace(s)),
                    AddDirectionLineNumbers
                );
            }
            return Task.FromResult(true);
        }
    }
}
