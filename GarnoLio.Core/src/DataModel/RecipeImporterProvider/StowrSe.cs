/*
 * Sets directions for stowr.se from the element whose itemprop is "recipeInstructions" (compared
 * ordinally, ignoring case). Only its li descendants with the exact class
 * "recipe-instruction-item" are used.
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
    public class StowrSe : Microdata
    {
        public override string Host { get { return "stowr.se"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Directions
            var method = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "").Equals("recipeInstructions", StringComparison.OrdinalIgnoreCase) ).FirstOrDefault();
            if (method != null)
            {
                // Other li elements in the instructions block are not counted as steps, nor are
                // items whose class has extra tokens.
                var methodSteps = method.Descendants().
                    Where(n => n.Name.ToLower() == "li" && n.GetAttributeValue("class", "") == "recipe-instruction-item").
                    Select(n => n.InnerText);

                recipe.Directions = ConvertListToNumberedLines(methodSteps.Select(s => s.CleanWhiteSpace()), AddDirectionLineNumbers);
            }
            return Task.FromResult(true);
        }

    }
}
