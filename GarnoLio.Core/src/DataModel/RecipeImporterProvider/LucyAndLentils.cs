/*
 * Takes the title from a post-header block and finds the ingredient and method sections by h1
 * headings whose text is exactly "Ingredients" or "Method". Every paragraph under a heading's
 * parent becomes a line. Fields are set only when their heading is found, and a found image goes
 * to LoadImage with the loadImage flag.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Threading.Tasks;
using System.Linq;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class LucyAndLentils : EmptyProvider
    {
        public override string Host => "lucyandlentils.co.uk";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("post-header")).Select(d => d.InnerText).FirstOrDefault();

            // The comparison is exact, so "ingredients" or text with extra whitespace does not
            // match. If both headings share one parent, the two sections read the same paragraphs.
            var ingredients = recipeNode.Descendants("h1").Where(c => c.InnerText == "Ingredients")?.FirstOrDefault()?.ParentNode?.Descendants("p").Select(n => n.InnerText);
            if (ingredients != null)
            {
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var instructions = recipeNode.Descendants("h1").Where(c => c.InnerText == "Method")?.FirstOrDefault()?.ParentNode.Descendants("p").Select(n => n.InnerText);
            if(instructions != null)
            {
                // Each paragraph becomes one numbered step, including empty paragraphs once their
                // whitespace is cleaned.
                recipe.Directions = Utils.ConvertListToNumberedLines(instructions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            string image = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("sow-image-container")).FirstOrDefault()?.Descendants("img").Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
            if (image != null)
            {
                await LoadImage(uri, recipe, loadImage, image);
            }
        }
    }
}
