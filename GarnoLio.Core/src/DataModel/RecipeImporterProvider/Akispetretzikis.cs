/*
 * Overrides CustomParse of the SchemaOrgJson base to set ingredients and directions for
 * akispetretzikis.com from the HTML under recipeNode. Each section is found by a class token, its
 * items are whitespace-cleaned, and Ingredients or Directions is replaced only when that section
 * element exists.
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
    public class Akispetretzikis : SchemaOrgJson
    {
        public override string Host { get { return "akispetretzikis.com"; } }

        /// <summary>
        /// The class attribute is split on spaces, so a token matches even alongside other classes,
        /// e.g. class="box ingredients-list".
        /// </summary>
        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Ingredients
            var ingredientWrapper = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients-list")).
                FirstOrDefault();

            // Without an element carrying the ingredients-list token, any Ingredients value
            // already on the recipe is left as it was.
            if (ingredientWrapper != null)
            {
                var ingredients = ingredientWrapper.Descendants().
                    Where(n => n.Name == "li" || n.Name == "p").                        // Using the node name 'p' as it's probably something that is a header (ie, 'For the Gravy').
                    Select(n => n.InnerText.CleanWhiteSpace()); 

                recipe.Ingredients = ConvertListToSeparateLines(ingredients);
            }
            
            // Directions
            var method = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("method")).FirstOrDefault();
            if (method != null)
            {
                // Only li descendants count as steps; other text inside the method element is
                // ignored.
                var methodSteps = method.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = ConvertListToNumberedLines(methodSteps.Select(s => s.CleanWhiteSpace()), AddDirectionLineNumbers);
            }


            return Task.FromResult(true);
        }


    }
}
