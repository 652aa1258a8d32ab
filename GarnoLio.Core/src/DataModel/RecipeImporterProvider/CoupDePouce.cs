/*
 * Fills a Recipe from a parsed page. The title is the first h1 under recipeNode. Ingredients are
 * the li items inside the first element in the document that has an "ingredients" class token.
 * Directions are the p paragraphs inside the first element that has a "method" class token. Each
 * found section is whitespace-cleaned item by item and then joined, plain for ingredients and
 * numbered for directions. A section that is absent leaves its field untouched.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using Utils = GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class CoupDePouce : EmptyProvider
    {
        public override string Host => "coupdepouce.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = (from d in recipeNode.Descendants("h1")
                            select d.InnerText).FirstOrDefault();

            // The token match lets a class such as "col ingredients" qualify, and the element may
            // be of any tag.
            var ingredientDiv = (from c in htmlDoc.DocumentNode.Descendants()
                                 where c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")
                                 select c).FirstOrDefault();
            if (ingredientDiv != null)
            {
                var ingredients = from n in ingredientDiv.Descendants("li")
                                  select n.InnerText;
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = (from c in htmlDoc.DocumentNode.Descendants()
                              where c.GetAttributeValue("class", "").Split(' ').Contains("method")
                              select c).FirstOrDefault();
            if (directions != null)
            {
                // Steps here are paragraphs, not list items, so each p inside the method block
                // becomes one numbered step in document order.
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
