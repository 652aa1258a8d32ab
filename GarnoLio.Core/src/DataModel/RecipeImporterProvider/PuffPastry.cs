/*
 * Parses puffpastry.com recipes from HTML on an EmptyProvider base, reading the title,
 * ingredients, directions and image by class name. The title, ingredients and image come from
 * recipeNode, while directions are searched in the whole document. The image is loaded only when a
 * non-empty src is found, and that load is the only awaited step.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class PuffPastry : EmptyProvider
    {
        public override string Host { get { return "puffpastry.com"; } }

        /// <summary>
        /// Title is the raw InnerText of the first entry-title element. It is not
        /// whitespace-cleaned, and it is null if no such element exists.
        /// </summary>
        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Title
            recipe.Title = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("entry-title")).
                Select(d => d.InnerText).
                FirstOrDefault();
            // Ingredients
            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredient").Select(n => n.InnerText);
            // There is no existence check here. When no element has class exactly "ingredient", an
            // empty sequence is converted and assigned to Ingredients all the same.
            recipe.Ingredients = ConvertListToSeparateLines(ingredients.Select(s => s.CleanWhiteSpace()));
            // Directions
            var method = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("directions")).FirstOrDefault();
            // Searching htmlDoc.DocumentNode lets a directions block outside recipeNode still be
            // found.
            if (method != null)
            {
                var methodSteps = method.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = ConvertListToNumberedLines(methodSteps.Select(s => s.CleanWhiteSpace()), AddDirectionLineNumbers);
            }
            // Image
            var recipeImageNode = recipeNode.Descendants().
                                              Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-image")).
                                              FirstOrDefault();
            if (recipeImageNode != null)
            {
                var imgNode = recipeImageNode.Descendants("img").FirstOrDefault();
                if (imgNode != null)
                {
                    // An img with no src attribute reads as empty and is skipped by the check
                    // below.
                    var imageUri = imgNode.GetAttributeValue("src", "");
                    if (!string.IsNullOrEmpty(imageUri))
                    {
                        // The page uri and the loadImage flag are handed on unchanged together
                        // with the src value.
                        await LoadImage(uri, recipe, loadImage, imageUri);
                    }
                }
            }
        }
    }
}
