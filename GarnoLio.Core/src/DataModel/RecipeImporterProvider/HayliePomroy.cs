/*
 * Fills a Recipe from a hayliepomroy.com page by walking the descendants of recipeNode. The title
 * comes from an element whose id includes the token "recipeArea". Ingredients and directions are
 * located by their position after elements whose whole text is exactly "INGREDIENTS" or
 * "DIRECTIONS". All work is synchronous.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class HayliePomroy : EmptyProvider
    {
        public override string Host => "hayliepomroy.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // name
            recipe.Title = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("recipeArea")).
                    FirstOrDefault()?.
                    Descendants("h2").
                    Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            var ingredients = recipeNode.Descendants().
                SkipWhile(c => c.InnerText != "INGREDIENTS").
                Where(n => n.Name == "p")
                .SelectMany(n => n.Descendants("span"))
                .SelectMany(d => d.InnerHtml.Split(new[] { "<br>" }, StringSplitOptions.None)).
                Select(s => Utils.CleanWhiteSpace(s));
            // The query walks elements in document order, starting from the first one whose text
            // equals "INGREDIENTS", so every later p element contributes, and each span's HTML is
            // split on the literal "<br>": "1 egg<br>2 tbsp oil" yields "1 egg" and "2 tbsp oil".
            // If no element has that exact text, SkipWhile skips everything and the list is empty.
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);

            // directions
            var directions = recipeNode.Descendants().
                SkipWhile(c => c.InnerText != "DIRECTIONS").
                Where(n => n.Name == "ol")?
                    .FirstOrDefault()?
                    .Descendants("li").
                    Select(n => n.InnerText);
            // directions is null when no ol element follows the "DIRECTIONS" element, and then
            // recipe.Directions is left as it was.
            if (directions != null)
            {
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.
                    Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // The task is already complete when returned, because nothing here awaits.
            return Task.FromResult(true);
        }
    }
}
