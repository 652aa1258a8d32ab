/*
 * Rebuilds the directions of an oetker.de recipe from the element whose itemprop is
 * recipeInstructions, with one numbered line per paragraph inside it. Other fields are left as
 * they are.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class OetkerDe : Microdata
    {
        public override string Host
        {
            get
            {
                return "oetker.de";
            }
        }

        public override Task CustomParse(
            Uri uri,
            HtmlDocument htmlDoc,
            Core.DataModel.Recipe recipe,
            bool loadImage)
        {
            // The itemprop value must equal recipeInstructions as a whole, ignoring case, and only
            // the first such element is used.
            var directionsNode = recipeNode
                .Descendants()
                .Where(c => (c.GetAttributeValue("itemprop", "")).Equals("recipeInstructions", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();
            if (directionsNode != null)
            {
                // Every p descendant becomes one step, including paragraphs nested inside other
                // markup.
                var directions = directionsNode
                    .Descendants()
                    .Where(n => n.Name.ToLower() == "p")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions
                    .Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            return Task.FromResult(true);
        }
    }
}
