/*
 * Fills a Recipe from a sheerluxe.com page. Serving size, ingredient items, direction steps and
 * the main image each come from the first element carrying a given class token. Ingredients and
 * directions are replaced only when their container exists. Serving size is always assigned and
 * becomes null when there is no field-yield element. The image load runs last and only when a src
 * was found.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Sheerluxe : EmptyProvider
    {
        public override string Host => "sheerluxe.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.ServingSize = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("field-yield")).FirstOrDefault()?.InnerText;

            var ingredients = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("field-ingredients")).FirstOrDefault();
            if (ingredients != null)
            {
                var lines = ingredients.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(lines.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-method")).FirstOrDefault();
            if (directions != null)
            {
                var lines = directions.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(lines.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            var mainImg = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("image-placeholder")).FirstOrDefault();
            if (mainImg != null)
            {
                // The ?. chain yields null when the placeholder holds no img, and
                // GetAttributeValue yields an empty string when the img has no src. In both cases
                // the load below is skipped.
                var src = mainImg.Descendants("img").FirstOrDefault()?.GetAttributeValue("src", "");
                if (!string.IsNullOrEmpty(src))
                {
                    // The loadImage flag is not checked here. It is passed on together with the
                    // page uri and the raw src.
                    await LoadImage(uri, recipe, loadImage, src);
                }
            }
        }
    }
}
