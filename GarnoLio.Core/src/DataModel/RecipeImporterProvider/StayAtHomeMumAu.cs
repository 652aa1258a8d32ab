/*
 * Sets directions for stayathomemum.com.au from the li items of the first element carrying the
 * "method" class token, with whitespace cleaned from each step.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class StayAtHomeMumAu : Microdata
    {
        public override string Host { get { return "stayathomemum.com.au"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Directions
            var method = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("method")).FirstOrDefault();
            // With no such element, Directions is left as it was and a completed task is still
            // returned.
            if (method != null)
            {
                var methodSteps = method.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = ConvertListToNumberedLines(methodSteps.Select(s => s.CleanWhiteSpace()), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
    }
    }
}
