/*
 * Fills a Recipe's title, ingredients and directions from a parsed page. The title is the first h1
 * under recipeNode. The ingredient and direction sections are searched across the whole document
 * through htmlDoc.DocumentNode rather than under recipeNode. Ingredients come from the div
 * elements inside the first element that has an "ingredients" class token. Directions come from
 * the li items inside the first element that has a "directions" class token.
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
    public class Calphalon : EmptyProvider
    {
        public override string Host => "calphalon.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = (from d in recipeNode.Descendants("h1")
                            select d.InnerText).FirstOrDefault();

            // Splitting the class attribute on spaces matches a single token: "card ingredients"
            // matches, "recipe-ingredients" does not. Elements of any tag qualify.
            var ingredientDiv = (from c in htmlDoc.DocumentNode.Descendants()
                                 where c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")
                                 select c).FirstOrDefault();
            if (ingredientDiv != null)
            {
                // Every div below the section adds its InnerText, which includes the text of
                // anything nested inside that div.
                var ingredients = from n in ingredientDiv.Descendants("div")
                                  select n.InnerText;
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = (from c in htmlDoc.DocumentNode.Descendants()
                              where c.GetAttributeValue("class", "").Split(' ').Contains("directions")
                              select c).FirstOrDefault();
            if (directions != null)
            {
                var steps = from n in directions.Descendants("li")
                            select n.InnerText;
                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)),
                    AddDirectionLineNumbers);
            }

            // Parsing is synchronous, so an already completed task is returned.
            return Task.FromResult(true);
        }
    }
}
