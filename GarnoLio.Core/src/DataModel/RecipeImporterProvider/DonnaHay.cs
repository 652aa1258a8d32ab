/*
 * Reads ingredients, directions and an image from a donnahay.com.au page, finding each one by a
 * class token on a descendant of the inherited recipeNode. Unlike the text sections, the image
 * step is asynchronous. The first img src under the "recipes" element is handed to the inherited
 * LoadImage together with the page uri and the loadImage flag, and the method completes after that
 * call.
 */
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class DonnaHay : EmptyProvider
    {
        public override string Host => "donnahay.com.au";

        public override async Task CustomParse(Uri uri, HtmlAgilityPack.HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Class tokens are split on single spaces, so class="col ingredients" matches while
            // "ingredients-list" does not; the first match in document order wins.
            var ingredientsNode = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "")
                    .Split(' ')
                    .Contains("ingredients")
                ).FirstOrDefault();
            if(ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants()
                    .Where(c => c.Name == "li" || c.Name == "i")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                        ingredients.Select(s => Utils.CleanWhiteSpace(s))
                );
            }

            var methodNode = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "")
                        .Split(' ')
                        .Contains("method")
                ).FirstOrDefault();
            if(methodNode != null)
            {
                var directions = methodNode.Descendants()
                    .Where(c => c.Name == "li")
                    .Select(n => n.InnerText
                );
                // Direction texts are passed on as raw InnerText, without the CleanWhiteSpace step
                // applied to ingredients.
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    directions,
                    AddDirectionLineNumbers
                );
            }

            var imgNode = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "")
                        .Split(' ')
                        .Contains("recipes")
                ).FirstOrDefault();
            if(imgNode != null)
            {
                var absoluteUri = imgNode.Descendants("img")
                    .Select(n => n.GetAttributeValue("src", ""))
                    .FirstOrDefault();

                // A missing or empty src skips image loading entirely.
                if(!String.IsNullOrEmpty(absoluteUri))
                    await LoadImage(uri, recipe, loadImage, absoluteUri);
            }
        }
    }
}
