/*
 * Fills a Recipe from a page whose sections are marked by class tokens. The title comes from the
 * "recipe-page__heading" element under recipeNode. Ingredients come from the paragraphs of the
 * first "recipe-page__ingredients" element, split at line breaks. Directions come from the
 * paragraphs of the first "recipe-page__right" element. Token matching means extra classes on
 * those elements do not stop a match.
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
    public class EverydayGourmet : EmptyProvider
    {
        public override string Host => "everydaygourmet.tv";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Any tag carrying the "recipe-page__heading" token qualifies, and the first one found
            // under recipeNode gives the title text.
            recipe.Title = (from c in recipeNode.Descendants()
                            where c.GetAttributeValue("class", "").Split(' ').Contains("recipe-page__heading")
                            select c.InnerText).FirstOrDefault();

            var ingredientDiv = (from c in htmlDoc.DocumentNode.Descendants()
                                 where c.GetAttributeValue("class", "").Split(' ').Contains("recipe-page__ingredients")
                                 select c).FirstOrDefault();
            if (ingredientDiv != null)
            {
                // Each paragraph's raw InnerHtml is split at "<br>" and all pieces are flattened
                // into one sequence. For example, "<p>1 cup flour<br>2 eggs</p>" gives "1 cup
                // flour" and "2 eggs". Because InnerHtml is used, inline markup stays inside a
                // piece.
                var ingredients = from n in ingredientDiv.Descendants("p")
                                  from d in n.InnerHtml.Split(new string[] { "<br>" }, StringSplitOptions.None)
                                  select d;
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = (from c in htmlDoc.DocumentNode.Descendants()
                              where c.GetAttributeValue("class", "").Split(' ').Contains("recipe-page__right")
                              select c).FirstOrDefault();
            if (directions != null)
            {
                // Every p anywhere in the right-hand block becomes a numbered step, in document
                // order.
                var steps = from n in directions.Descendants("p")
                            select n.InnerText;
                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)),
                    AddDirectionLineNumbers);
            }

            // Parsing is synchronous, so a completed task is returned.
            return Task.FromResult(true);
        }
    }
}
