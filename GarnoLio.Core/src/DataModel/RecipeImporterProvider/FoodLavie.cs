/*
 * Fills a Recipe from a parsed page but sets no title here. The serving size is the text of the
 * first element under recipeNode whose class is "quantity". Ingredients are the li items of the
 * first section element with an "ingredients" class token. Directions are the paragraphs of the
 * first element with a "preparation-steps" class token. Sections that are absent leave their
 * fields untouched.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using Utils = GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class FoodLavie : EmptyProvider
    {
        public override string Host => "foodlavie.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The whole class attribute is compared ignoring case, so "Quantity" matches but
            // "quantity small" does not. The element's text is stored unchanged, without
            // whitespace cleanup.
            recipe.ServingSize = (from c in recipeNode.Descendants()
                                  where c.GetAttributeValue("class", "").Equals("quantity", StringComparison.OrdinalIgnoreCase)
                                  select c.InnerText).FirstOrDefault();

            // Only section elements are searched, so a div carrying the "ingredients" class is
            // ignored.
            var ingredientDiv = (from c in htmlDoc.DocumentNode.Descendants("section")
                                 where c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")
                                 select c).FirstOrDefault();
            if (ingredientDiv != null)
            {
                var ingredients = from n in ingredientDiv.Descendants("li")
                                  select n.InnerText;
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = (from c in htmlDoc.DocumentNode.Descendants()
                              where c.GetAttributeValue("class", "").Split(' ').Contains("preparation-steps")
                              select c).FirstOrDefault();
            if (directions != null)
            {
                // Each p in the steps block becomes one numbered step after whitespace cleanup, in
                // document order.
                var steps = from n in directions.Descendants("p")
                            select n.InnerText;
                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)),
                    AddDirectionLineNumbers);
            }

            // Nothing is awaited, so a completed task is returned.
            return Task.FromResult(true);
        }
    }
}
