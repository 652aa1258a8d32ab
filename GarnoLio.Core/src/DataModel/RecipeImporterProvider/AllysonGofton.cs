/*
 * Scrapes a recipe page from allysongofton.co.nz into an existing Recipe. The title comes from the
 * first h1 inside the first element whose class list holds "headerinfo". The ingredients and
 * method share one container, which is found through its "Ingredients" heading. A single text
 * marker, "Method", divides that container's list items and h4 headings between Ingredients and
 * Directions.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class AllysonGofton : EmptyProvider
    {
        public override string Host => "allysongofton.co.nz";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("headerinfo"))
                                .FirstOrDefault()?
                                .Descendants("h1")
                                .FirstOrDefault()?
                                .InnerText ?? recipe.Title;

            // The match is on whole text, so only an element whose entire InnerText is
            // "Ingredients" counts. Descendants runs in document order, so a wrapping heading is
            // found before its own text node, and ParentNode is then the section that holds both
            // lists.
            var recipeNode = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.InnerText == "Ingredients")
                                .FirstOrDefault()?
                                .ParentNode;

            if (recipeNode != null)
            {
                // If no node's text is exactly "Method", TakeWhile never stops, so every li and h4
                // becomes an ingredient and the directions below come out empty.
                var ingredientsList = from l in recipeNode.Descendants().TakeWhile(c => c.InnerText != "Method") where l.Name == "li" || l.Name == "h4" select l.InnerText;
                recipe.Ingredients = ingredientsList.Select(s => s.CleanWhiteSpace()).ConvertListToSeparateLines();

                // SkipWhile begins at the "Method" node itself, so that node is included in the
                // query whenever it is an li or h4.
                var directionsList = from l in recipeNode.Descendants().SkipWhile(c => c.InnerText != "Method") where l.Name == "li" || l.Name == "h4" select l.InnerText;
                recipe.Directions = directionsList.Select(s => s.CleanWhiteSpace()).ConvertListToNumberedLines(AddDirectionLineNumbers);
            }

            // No await happens, so the returned task is already complete.
            return Task.FromResult(true);
        }
    }
}
