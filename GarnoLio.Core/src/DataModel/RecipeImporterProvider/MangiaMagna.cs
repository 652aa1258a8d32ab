/*
 * Parses pages on this Host by text markers rather than classes: the title is the first h1, the
 * ingredients are the first list after an "INGREDIENTS" marker, and the steps are the paragraphs
 * after a "METHOD" paragraph. The image is the first img in the pf-content block and is passed to
 * LoadImage with the loadImage flag. Title is always overwritten, and the other fields only when
 * their marker is found.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class MangiaMagna : EmptyProvider
    {
        public override string Host => "mangiamagna.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The first h1 anywhere in the document is taken, with no class filter.
            recipe.Title = htmlDoc.DocumentNode.Descendants("h1").Select(d => d.InnerText).FirstOrDefault();

            // Descendants are visited in document order, so SkipWhile drops everything before the
            // first node whose trimmed text starts with "INGREDIENTS" in any case. The first ul at
            // or after that node is taken, whether it is nested inside the marker or follows it.
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().SkipWhile(c => !c.InnerText.Trim().StartsWith("INGREDIENTS", StringComparison.OrdinalIgnoreCase)).Where(c => c.Name == "ul").FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            // The marker paragraph's parent supplies the candidate paragraphs, and those before
            // the marker are skipped, so only paragraphs from the same container that follow it
            // become steps.
            var instructions = htmlDoc.DocumentNode.Descendants("p")
                .Where(c => c.InnerText.Trim().StartsWith("METHOD", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault()?.ParentNode.Descendants("p")
                .SkipWhile(c => !c.InnerText.Trim().StartsWith("METHOD", StringComparison.OrdinalIgnoreCase))
                .Skip(1);  // skip first because it's "METHOD" text
            // Without a "METHOD" paragraph this is null and Directions is left alone; otherwise
            // an empty result still replaces Directions.
            if (instructions != null)
            {
                var directions = instructions.Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // Only the first image source inside the first pf-content block is used, and it is
            // searched under recipeNode.
            string image = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("pf-content")).FirstOrDefault()?.Descendants("img").Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
            if (image != null)
            {
                await LoadImage(uri, recipe, loadImage, image);
            }
        }
    }
}
