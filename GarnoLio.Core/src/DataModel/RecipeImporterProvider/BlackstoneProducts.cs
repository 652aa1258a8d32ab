/*
 * Fills a Recipe from a parsed HTML page by overriding CustomParse from EmptyProvider. The title
 * is the first h1 under recipeNode. Ingredients are the list items of the first div whose class is
 * exactly "ingredients". Directions are the list items of the first div whose class is exactly
 * "steps-group". Each section is looked up on its own, so a missing section leaves only its own
 * field unset.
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
    public class BlackstoneProducts : EmptyProvider
    {
        public override string Host => "blackstoneproducts.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = (from d in recipeNode.Descendants("h1")
                            select d.InnerText).FirstOrDefault();

            // The class test compares the whole attribute string, so a div with class "ingredients
            // open" is not matched and ingredients stay unset.
            var ingredientDiv = (from c in recipeNode.Descendants("div")
                                 where c.GetAttributeValue("class", "") == "ingredients"
                                 select c).FirstOrDefault();

            if (ingredientDiv != null)
            {
                var ingredients = from n in ingredientDiv.Descendants("li")
                                  select n.InnerText;
                // Each list item's InnerText, which includes text from nested elements, is
                // whitespace-cleaned before the items are joined one per line.
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = (from c in recipeNode.Descendants("div")
                              where c.GetAttributeValue("class", "") == "steps-group"
                              select c).FirstOrDefault();
            if (directions != null)
            {
                var steps = from n in directions.Descendants("li")
                            select n.InnerText;
                // Steps get the same cleanup and are then joined as numbered lines, with
                // AddDirectionLineNumbers passed through to the formatter.
                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)),
                    AddDirectionLineNumbers);
            }

            // All work above is synchronous, so an already completed task is returned.
            return Task.FromResult(true);
        }
    }
}
