using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// Importer for forksoverknives.com that keeps the Microdata fields and replaces only the
    /// directions with the list items of the instruction section.
    /// </summary>
    public class ForksOverKnives : Microdata
    {
        public override string Host
        {
            get
            {
                return "forksoverknives.com";
            }
        }

        public override bool AddDirectionLineNumbers
        {
            get
            {
                return true;
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Grab the node for just the directions, and skip the rest of the note
            var directionNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("section-instruction")).FirstOrDefault();
            // Without a "section-instruction" node the directions from the base parse stay as they
            // are.
            if (directionNode != null)
            {
                // There's additional details in the page that are contained within the same instruction node but are links - skip those
                var directions = directionNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
