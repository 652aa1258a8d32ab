/*
 * Sets only the ingredients for sbs.com.au pages, taken from the first descendant of the inherited
 * recipeNode that has a "field-name-field-ingredients" class token; no other recipe field is
 * touched here.
 */
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class SbsComAu : Microdata
    {
        public override string Host => "sbs.com.au";

        public override Task CustomParse(System.Uri uri, HtmlAgilityPack.HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var ingredientsNode = recipeNode.Descendants()
                                    .Where(c => c.GetAttributeValue("class", "")
                                    .Split(' ')
                                    .Contains("field-name-field-ingredients")
                                ).FirstOrDefault();
            if(ingredientsNode != null)
            {
                // Both li and p elements become ingredient lines, in document order, each one
                // whitespace-cleaned.
                var ingredients = ingredientsNode.Descendants()
                    .Where(c => c.Name == "li" || c.Name == "p")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                        ingredients.Select(s => Utils.CleanWhiteSpace(s))
                );
            }
            // Returns an already completed task, since nothing here is asynchronous.
            return Task.FromResult(true);
        }
    }
}
