/*
 * Fills a Recipe from a page on this provider's Host by finding blocks whose space-separated class
 * attribute contains one given token, then reading the title, ingredient lines, step lines and an
 * image from them. Ingredients and Directions are set only when their block is found, so earlier
 * values survive a missing block, but Title is always overwritten and can become null. A found
 * image source is passed to LoadImage together with the loadImage flag.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Globus : EmptyProvider
    {
        public override string Host => "globus.ch";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("mzg-delicuisine-recipe-detail-head")).FirstOrDefault()?.Descendants("h1").Select(d => d.InnerText).FirstOrDefault();

            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("mzg-delicuisine-recipe-detail-ingredients")).FirstOrDefault();
            // Only the first paragraph of the block is read, and its inner HTML is cut at literal
            // "<br>" markers, so "1 egg<br>2 dl milk" yields the two lines "1 egg" and "2 dl
            // milk".
            var ingredients = ingredientsNode?.Descendants("p").Select(d => d.InnerHtml.Split(new string[] { "<br>" }, StringSplitOptions.None)).FirstOrDefault();
            if (ingredients != null)
            {
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var instructionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("mzg-delicuisine-recipe-steps")).FirstOrDefault();
            if(instructionsNode != null)
            {
                // Headings and paragraphs are collected in document order, so each h3 inside the
                // steps block becomes its own numbered line next to the paragraphs.
                var directions = instructionsNode.Descendants().Where(n => n.Name == "h3" || n.Name == "p").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            string image = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("mzg-delicuisine-recipe-detail-image")).FirstOrDefault()?.Descendants("img").Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
            if (image != null)
            {
                await LoadImage(uri, recipe, loadImage, image);
            }
        }
    }
}
