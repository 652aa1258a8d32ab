/*
 * Fills a Recipe from an ocado.com page parsed with HtmlAgilityPack. It first finds the element
 * whose class list contains "recipe", and reads the title, ingredients, directions and image only
 * from inside it. Ingredients are whitespace-cleaned and joined as separate lines, directions pass
 * through ConvertListToNumberedLines with AddDirectionLineNumbers, and the image src goes to the
 * inherited LoadImage.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.DataModel.RecipeImporterProvider;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// Recipes importer for ocado.com
    /// </summary>
    public class Ocado : EmptyProvider
    {
        public override string Host => "ocado.com";

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Splitting the class attribute on spaces matches "recipe" as a whole class token, so
            // "recipe-details" alone does not match. The result goes into recipeNode, which every
            // later lookup starts from.
            recipeNode = htmlDoc.DocumentNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe"))
                    .FirstOrDefault();

            recipe.Title = recipeNode
                .Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-details"))
                .FirstOrDefault().Descendants("h1").Select(d => d.InnerText)
                .FirstOrDefault();

            // This compares the whole class attribute, so a ul with any extra class is not found
            // and Ingredients stay unchanged.
            var nodeIngredients = recipeNode
                    .Descendants("ul").Where(c => c.GetAttributeValue("class", "") == "recipe-list")
                    .FirstOrDefault();

            if (nodeIngredients != null)
            {
                var lines = nodeIngredients.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(lines.Select(s => Utils.CleanWhiteSpace(s)));
            }

            //Directions
            var nodeDirections = recipeNode
                .Descendants("ol")
                .FirstOrDefault();

            // The first ol anywhere under the recipe node is used, whatever its class.
            if (nodeDirections != null)
            {
                var lines = nodeDirections.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(lines, AddDirectionLineNumbers);
            }

            //Load image
            var imgNode = recipeNode
                .Descendants("img").Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("main-image"))
                .FirstOrDefault();
            if (imgNode != null)
            {
                // For an img node, DescendantsAndSelf yields the node itself first, so nodeImage
                // is imgNode.
                var nodeImage = imgNode
                    .DescendantsAndSelf("img")
                    .FirstOrDefault();

                if (nodeImage != null)
                {
                    var value = nodeImage.GetAttributeValue("src", "");
                    // A missing or empty src skips LoadImage.
                    if (!String.IsNullOrEmpty(value))
                    {
                        await LoadImage(uri, recipe, loadImage, value);
                    }
                }
            }
        }
    }
}
