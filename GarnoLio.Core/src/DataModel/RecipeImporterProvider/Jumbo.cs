/*
 * Reads a recipe page from jumbo.com into a Recipe by walking HTML nodes found by exact class
 * values under recipeNode. Ingredients, directions and serving size are set first, each text
 * cleaned with Utils.CleanWhiteSpace before joining, and the image is handled last through the
 * inherited LoadImage.
 */
namespace GarnoLio.DataModel.RecipeImporterProvider
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using HtmlAgilityPack;
    using GarnoLio.Core.Common;
    using GarnoLio.Core.DataModel;

    public class Jumbo : EmptyProvider
    {
        public override string Host { get { return "jumbo.com"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Each table row becomes quantity, a space, then name; a missing cell gives null,
            // which concatenates as empty, so a row without quantity yields " salt" before
            // cleaning.
            var ingredinets = recipeNode.Descendants().FirstOrDefault(c => c.GetAttributeValue("class", "") == "jum-recipe-items").Descendants("tr").Select(n => n.Descendants("td").Where(c => c.GetAttributeValue("class", "") == "jum-ingredient-quantity").Select(n2 => n2.InnerText).FirstOrDefault() + " " + n.Descendants("td").Where(c => c.GetAttributeValue("class", "") == "jum-ingredient-name").Select(n2 => n2.InnerText).FirstOrDefault());
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredinets.Select(s => Utils.CleanWhiteSpace(s)));

            var methodNode = recipeNode.Descendants().FirstOrDefault(c => c.GetAttributeValue("class", "") == "jum-recipe-method");
            if (methodNode != null)
            {
                // Both list items and h4 headings are taken in document order, so headings become
                // numbered lines alongside steps.
                var directions = methodNode.Descendants().Where(n => n.Name.ToLower() == "li" || n.Name.ToLower() == "h4").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // Left null when no element has the class exactly "portions-large".
            recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "portions-large").Select(n => n.InnerText).FirstOrDefault();

            //Image
            var productImage = recipeNode.Descendants("figure").Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("jum-product-image")).FirstOrDefault();
            if (productImage != null)
            {
                var imageNode = productImage.Descendants("img").FirstOrDefault();
                if (imageNode != null)
                {
                    var imageUrl = imageNode.Attributes["data-jum-src"].Value;
                    imageUrl = WebUtils.HtmlDecode(imageUrl);
                    // The source attribute is used only when it is non-empty after decoding.
                    if (!string.IsNullOrEmpty(imageUrl))
                    {
                        await LoadImage(uri, recipe, loadImage, imageUrl);
                    }
                }
            }
        }
    }
}
