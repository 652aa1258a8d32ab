/*
 * Parses lakeland.co.uk recipe pages using exact class tokens for three parts: a serves text, an
 * ingredients block and an instructions block. Each part is the first element in document order
 * that carries its class. If a block is absent, its recipe field is left as it was.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Lakeland : EmptyProvider
    {
        public override string Host => "lakeland.co.uk";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The full InnerText of the element is stored as-is, and ServingSize is set to null
            // when the class is not found.
            recipe.ServingSize = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-serves-text"))
                                .FirstOrDefault()?
                                .InnerText;

            var ingredients = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-content--ingredients"))
                                .FirstOrDefault();

            if (ingredients != null)
            {
                // Paragraphs are collected alongside list items, in document order, so text
                // written as a p within the ingredients block still becomes its own line.
                var ingredientsList = from i in ingredients.Descendants() where (i.Name == "li" || i.Name == "p") select i.InnerText;
                recipe.Ingredients = ingredientsList.Select(s => s.CleanWhiteSpace()).ConvertListToSeparateLines();
            }

            var directions = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-content--instructions"))
                                .FirstOrDefault();

            if (directions != null)
            {
                // Only li items count as steps, so paragraphs inside the instructions block are
                // not included.
                var directionsList = from d in directions.Descendants("li") select d.InnerText;
                recipe.Directions = directionsList.Select(s => s.CleanWhiteSpace()).ConvertListToNumberedLines(AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
