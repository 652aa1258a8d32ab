/*
 * Replaces the ingredients with entries read from the element with id "v_ingredients", searched
 * across the whole document rather than a recipe node. Headings and ingredient items are picked in
 * a single pass, so each heading stays in page order just above its items.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class KingArthurFlour : Microdata
    {
        public override string Host => "kingarthurflour.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // With no element carrying this id, Ingredients keeps its earlier value.
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("id", "") == "v_ingredients").FirstOrDefault();

            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants().Where(n => n.GetAttributeValue("data-serverid", "") == "IngredientHeading" || n.GetAttributeValue("itemprop", "") == "ingredients").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            return Task.FromResult(true);
        }
    }
}
