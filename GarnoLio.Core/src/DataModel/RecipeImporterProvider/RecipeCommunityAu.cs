/*
 * Sets directions for recipecommunity.com.au from the li items inside the first element whose
 * itemprop is exactly "description". Ingredients are not touched here. RecipeCommunityUK reuses
 * this parsing for its own host.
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
    public class RecipeCommunityAu : Microdata
    {
        public override string Host { get { return "recipecommunity.com.au"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Directions
            var instructionsUl = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "description").FirstOrDefault();
            if (instructionsUl != null)
            {
                // Every li descendant becomes a step, however deeply it is nested, and the steps
                // are passed on with the AddDirectionLineNumbers flag.
                var methodSteps = instructionsUl.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Directions = ConvertListToNumberedLines(methodSteps.Select(s => s.CleanWhiteSpace()), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }

    }
}
