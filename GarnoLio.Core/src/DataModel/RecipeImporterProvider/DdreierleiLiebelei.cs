/*
 * Reads a recipe laid out as a wrapper holding a left and a right column. The title is the first
 * h2 inside the wrapper. Ingredients are the li items of the left column. Directions are the
 * paragraphs of the right column. The two columns are found by class token anywhere in the
 * document, and the wrapper is found under recipeNode.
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
    public class DdreierleiLiebelei : EmptyProvider
    {
        public override string Host => "dreierlei-liebelei.de";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The title lookup runs in two steps. First it finds the first element under
            // recipeNode whose class is exactly "drl-rezept-wrapper". Then it takes the InnerText
            // of the first h2 inside that element.
            recipe.Title = (from d in (from c in recipeNode.Descendants()
                                       where c.GetAttributeValue("class", "") == "drl-rezept-wrapper"
                                       select c).FirstOrDefault().Descendants("h2")
                            select d.InnerText).FirstOrDefault();

            // The left column is the first element with the "drl-rezept-left" class token, and its
            // li items become one ingredient per line.
            var ingredientDiv = (from c in htmlDoc.DocumentNode.Descendants()
                                 where c.GetAttributeValue("class", "").Split(' ').Contains("drl-rezept-left")
                                 select c).FirstOrDefault();
            if (ingredientDiv != null)
            {
                var ingredients = from n in ingredientDiv.Descendants("li")
                                  select n.InnerText;
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = (from c in htmlDoc.DocumentNode.Descendants()
                              where c.GetAttributeValue("class", "").Split(' ').Contains("drl-rezept-right")
                              select c).FirstOrDefault();
            if (directions != null)
            {
                // Each p in the right column becomes one numbered step, kept in document order
                // after whitespace cleanup.
                var steps = from n in directions.Descendants("p")
                            select n.InnerText;
                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)),
                    AddDirectionLineNumbers);
            }

            // Work is synchronous, so a completed task is returned.
            return Task.FromResult(true);
        }
    }
}
