/*
 * Parses rickbayless.com pages from HTML on an EmptyProvider base, setting the title, ingredients,
 * directions and image from recipeNode. The directions have no list markup. The code walks the
 * descendants of the recipe-main element in document order and keeps the p elements that follow
 * the first node whose text begins with "Instructions". The image is loaded only when an img with
 * the image itemprop has a non-empty src.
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
    public class RickBayless : EmptyProvider
    {
        public override string Host { get { return "rickbayless.com"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Title
            recipe.Title = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("entry-title")).
                Select(d => d.InnerText).
                FirstOrDefault();

            // Ingredients
            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-ingredients").FirstOrDefault();

            // The class attribute must be exactly "recipe-ingredients".
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = ConvertListToSeparateLines(ingredients.Select(s => s.CleanWhiteSpace()));
            }
            // Directions
            var method = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-main").FirstOrDefault();
            if (method != null)
            {
                // InnerText includes all nested text, and descendants come parent before child. So
                // an element wrapping the heading can be the first match, and Skip(1) removes only
                // that one node. If no node starts with "Instructions", the sequence is empty.
                var methodSteps = method.Descendants().
                        SkipWhile(c => !(c.InnerText.StartsWith("Instructions", StringComparison.CurrentCultureIgnoreCase)) ).       // Start after 'Instructions'
                        Skip(1).                                    // Skip the 'Instructions' line
                        Where(n => n.Name == "p").                  // Ignore the horizontal line
                        Select(n => n.InnerText.CleanWhiteSpace()); 
                recipe.Directions = ConvertListToNumberedLines(methodSteps, AddDirectionLineNumbers);
            }

            // Image
            var imageNode = recipeNode.Descendants("img").Where(c => c.GetAttributeValue("itemprop", "").Split(' ').Contains("image")).
                                              FirstOrDefault();
            if (imageNode != null)
            {
                // A missing src attribute is read as an empty string.
                string imageUri = imageNode.GetAttributeValue("src", "");
                if (!string.IsNullOrEmpty(imageUri))
                {
                    await LoadImage(uri, recipe, loadImage, imageUri);
                }
            }
        }



    }
}
