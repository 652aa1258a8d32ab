/*
 * Reads the title, the ingredients, the steps and an image from a page on this Host. Title and
 * Ingredients are assigned unconditionally, and Directions and the image only when their elements
 * exist. A found image source is passed to LoadImage with the loadImage flag.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Threading.Tasks;
using System.Linq;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class LeMenu : EmptyProvider
    {
        public override string Host => "lemenu.ch";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-title")).Select(d => d.InnerText).FirstOrDefault();

            // Ingredients come from elements whose itemprop is exactly "ingredients"; with no
            // match, an empty sequence is still converted and replaces Ingredients.
            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "ingredients").Select(n => n.InnerText);
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

            // The class marks the inner list, and its parent is taken instead, so every li beneath
            // that parent becomes a step, including items in sibling lists.
            var instructionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("zubereitungen-list")).FirstOrDefault()?.ParentNode;
            if (instructionsNode != null)
            {
                var instructions = instructionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(instructions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            string image = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("image-header-recipe")).FirstOrDefault()?.Descendants("img").Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
            if (image != null)
            {
                await LoadImage(uri, recipe, loadImage, image);
            }
        }
    }
}
