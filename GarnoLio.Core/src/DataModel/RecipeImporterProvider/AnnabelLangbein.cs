/*
 * Fills a Recipe from an annabel-langbein.com page using three independent lookups. The title
 * comes from the h1 under the first "recipe_item" class element. Ingredients come from the element
 * with id "ingred", and directions from the element with id "method". If a section is missing,
 * that recipe field is left unchanged rather than cleared.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class AnnabelLangbein : EmptyProvider
    {
        public override string Host => "annabel-langbein.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Class tokens are split on single spaces and compared exactly, so "recipe_item_large"
            // would not match.
            recipe.Title = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe_item"))
                                .FirstOrDefault()?
                                .Descendants("h1")
                                .FirstOrDefault()?
                                .InnerText ?? recipe.Title;

            var ingredients = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("id", "") == "ingred")
                                .FirstOrDefault();

            if (ingredients != null)
            {
                // Both li and p are taken in document order, so loose paragraphs, such as
                // sub-headings, keep their place among the list items.
                var ingredientsList = from i in ingredients.Descendants() where i.Name == "li" || i.Name == "p" select i.InnerText;
                recipe.Ingredients = ingredientsList.Select(s => s.CleanWhiteSpace()).ConvertListToSeparateLines();
            }

            var directions = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("id", "") == "method")
                                .FirstOrDefault();

            if (directions != null)
            {
                // Each paragraph under the method element becomes one numbered step after its
                // whitespace is cleaned.
                var directionsList = from d in directions.Descendants("p") select d.InnerText;
                recipe.Directions = directionsList.Select(s => s.CleanWhiteSpace()).ConvertListToNumberedLines(AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
