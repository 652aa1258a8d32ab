/*
 * Importer for bettycrocker.com on the microdata parser that reads ingredients and directions from
 * class-named sections of the recipe node; each field is only set when its section is found,
 * otherwise it is left as it was.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class BettyCrocker : Microdata
    {
        public override string Host => "bettycrocker.com";

        public override bool AddDirectionLineNumbers => true;

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The class attribute must equal the name exactly, so an element carrying extra
            // classes is not matched.
            HtmlNode ingredientsSection = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipePartIngredients").FirstOrDefault();
            if (ingredientsSection != null)
            {
                // h2 headings are kept beside the recipeIngredient items in document order, so
                // group titles land above their ingredients.
                var ingredients = ingredientsSection.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient" || c.Name.ToLower() == "h2").Select(n => n.InnerText);
                recipe.Ingredients = ingredients.Select(s => s.CleanWhiteSpace()).ConvertListToSeparateLines();
            }

            HtmlNode directionsSection = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipePartSteps").FirstOrDefault();
            if (directionsSection != null)
            {
                var directions = directionsSection.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipePartStepDescription").Select(n => n.InnerText.CleanWhiteSpace());
                // AddDirectionLineNumbers is true for this class, so the step texts become
                // numbered lines.
                recipe.Directions = directions.ConvertListToNumberedLines(AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
