/*
 * Fills a Recipe from a page: the title from the first h1 under recipeNode, the ingredients from
 * the first list in the section holding an "Ingredients" heading, and the directions from every p
 * and h3 inside product-list elements anywhere in the document. The method finishes synchronously
 * and returns an already-completed task. No image is loaded.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class ModernistPantry : EmptyProvider
    {
        public override string Host => "modernistpantry.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants("h1").Select(d => d.InnerText).FirstOrDefault();

            // The heading text must equal "Ingredients" exactly, including case and whitespace.
            // Its parent is treated as the section, so the ul can be any descendant of that
            // parent.
            var ingredientNode = recipeNode.Descendants("h1").Where(c => c.InnerText == "Ingredients").FirstOrDefault()?.ParentNode;
            if (ingredientNode != null)
            {

                var uList = ingredientNode.Descendants("ul").FirstOrDefault();
                var ingredients = uList?.Descendants("li").Select(n => n.InnerText);
                if (ingredients != null)
                {
                    recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
                }
            }

            // Class matching splits on spaces and compares whole tokens. "grid product-list"
            // matches, but "product-list-item" does not. Headings and paragraphs stay interleaved
            // in the order each container lists them.
            var stepsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("product-list"));
            if (stepsNode != null)
            {
                var steps = stepsNode.SelectMany(
                    d => d.Descendants().Where(c => c.Name == "p" || c.Name == "h3").Select(
                        n => n.InnerText
                        ));

                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
