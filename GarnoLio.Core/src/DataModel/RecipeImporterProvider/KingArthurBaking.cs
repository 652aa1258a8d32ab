/*
 * Rewrites the recipe's directions by turning each existing line's HTML into plain text, trimming
 * a leading ", " and renumbering the result.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class KingArthurBaking : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "kingarthurbaking.com";
            }
        }

        public override Task CustomParse(
            System.Uri uri,
            HtmlDocument htmlDoc,
            Core.DataModel.Recipe recipe,
            bool loadImage)
        {
            // Each line is wrapped in a div so the fragment parses as one node and InnerText
            // covers all of it; for example, "<b>, Mix</b> well" becomes "Mix well".
            recipe.Directions = Utils.ConvertListToNumberedLines(recipe.DirectionsAsLines.Select(s =>
                Utils.TrimStart(HtmlNode.CreateNode("<div>" + s.UnformattedValue + "</div>").InnerText, ", ")), AddDirectionLineNumbers);
            return Task.FromResult(true);
        }
    }
}
