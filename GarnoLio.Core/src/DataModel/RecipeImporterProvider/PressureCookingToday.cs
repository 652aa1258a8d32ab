/*
 * Sets ingredients for pressurecookingtoday.com from the li items under the first element whose
 * class is exactly "ingredients". Nothing else is set here.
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
    public class PressureCookingToday : Microdata
    {
        public override string Host { get { return "pressurecookingtoday.com"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Ingredients
            var ingredientList = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredients").FirstOrDefault();
            if (ingredientList != null)
            {
                // Comparing the lowercased name lets li match in any letter case. Nested li items
                // are each included, so a sub-list's text appears both inside its parent item and
                // on its own.
                var ingredients = ingredientList.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Ingredients = ConvertListToSeparateLines(ingredients.Select(s => s.CleanWhiteSpace()));
            }

            // The work is synchronous, so a completed task is returned.
            return Task.FromResult(true);
        }


    }
}
