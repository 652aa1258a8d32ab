/*
 * Fills a recipe's ingredients and directions by scraping elements found by CSS class under
 * recipeNode, replacing each field only when its container element exists. CooksCountry inherits
 * the same parsing and changes only the host.
 */
using HtmlAgilityPack;
using System.Linq;
using System.Threading.Tasks;
using System;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Common;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class CooksIllustrated : SchemaOrgJson
    {
        public override string Host => "cooksillustrated.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Core.DataModel.Recipe recipe, bool loadImage)
        {
            // Class attributes are split on spaces, so an element matches when the token appears
            // anywhere in its class list; only the first matching container is used.
            var ingredientsNode = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredient-groups--main"))
                .FirstOrDefault();
            if (ingredientsNode != null)
            {
                // Group titles and list items come back in document order, so each section heading
                // sits just before its own ingredients.
                var itemStrings = ingredientsNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredient-group__title") ||
                                c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredient-group__list-item"))
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(itemStrings.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-instructions"))
                .FirstOrDefault();
            if (directionsNode != null)
            {
                var itemStrings = directionsNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-instructions-headnote__body") ||
                                c.GetAttributeValue("class", "").Split(' ').Contains("recipe-instruction__content"))
                    .Select(n => n.InnerText);
                // Headnote text comes before the steps, and AddDirectionLineNumbers decides
                // whether lines get numbers.
                recipe.Directions = Utils.ConvertListToNumberedLines(itemStrings.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // The work is synchronous, so the task is already complete when returned.
            return Task.FromResult(true);
        }
    }

    public class CooksCountry : CooksIllustrated
    {
        public override string Host => "cookscountry.com";
    }
}
