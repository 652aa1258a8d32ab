/*
 * Replaces the parse step for this Host with class-based lookups for an ingredients block, an
 * instructions block and a hero image. It never sets Title, so the recipe keeps whatever title it
 * already had. Each field is written only when its block exists, and the image source goes to
 * LoadImage with the loadImage flag.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Threading.Tasks;
using System.Linq;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class GordonRamsay : SchemaOrgJson
    {
        public override string Host => "gordonramsay.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                // List items and loose paragraphs both count as ingredient lines, taken in
                // document order.
                var ingredients = ingredientsNode.Descendants().Where(n => n.Name == "li" || n.Name == "p").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var instructionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-instructions")).FirstOrDefault();
            if(instructionsNode != null)
            {
                var directions = instructionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            // The image is searched under recipeNode rather than the whole document, and only the
            // first img inside the first hero block is used.
            string image = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("hero-image-recipe")).FirstOrDefault()?.Descendants("img").Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
            if (image != null)
            {
                await LoadImage(uri, recipe, loadImage, image);
            }
        }
    }
}
