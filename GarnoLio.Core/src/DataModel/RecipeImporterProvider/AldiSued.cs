/*
 * Extends SchemaOrgJson for aldi-sued.de. Its override only sets the ingredients, taken from the
 * li items under the element with id recipeIngredients inside the inherited recipeNode.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class AldiSued : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "aldi-sued.de";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            HtmlNode ingredientNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("id", "") == "recipeIngredients").FirstOrDefault();
            // Without that element the ingredients keep whatever value they already had.
            if (ingredientNode != null)
            {
                var ingredients = ingredientNode.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }
            // Nothing is awaited, so an already completed task is returned.
            return Task.FromResult(true);
        }
    }
}
