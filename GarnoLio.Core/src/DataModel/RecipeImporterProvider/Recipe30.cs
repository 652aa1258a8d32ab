/*
 * Fills a Recipe from a recipe30.com page. The title comes from a post-maintitle element. Serving
 * size and the preparation and cooking times come from list items found by their label text.
 * Ingredients and directions come from the first elements carrying the ingredients-list and
 * steps-list class tokens. Title, ingredients and directions keep their earlier values when their
 * element is missing, but the three labelled fields are always assigned.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Recipe30 : EmptyProvider
    {
        public override string Host => "recipe30.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("post-maintitle")).FirstOrDefault()?.InnerText ?? recipe.Title;

            // The first li whose text contains the label wins in document order, so an outer li
            // that wraps the labelled one matches first. The value is that li's first span text,
            // or null when either element is missing.
            recipe.ServingSize = htmlDoc.DocumentNode.Descendants("li").Where(c => c.InnerText.Contains("Servings:")).FirstOrDefault()?.Descendants("span").FirstOrDefault()?.InnerText;

            // The span text is handed to Utils.ParseTime unchanged, and it is null when the label
            // is absent.
            recipe.PreparationTime = Utils.ParseTime(htmlDoc.DocumentNode.Descendants("li").Where(c => c.InnerText.Contains("Preparation Time:")).FirstOrDefault()?.Descendants("span").FirstOrDefault()?.InnerText);

            recipe.CookingTime = Utils.ParseTime(htmlDoc.DocumentNode.Descendants("li").Where(c => c.InnerText.Contains("Cook Time:")).FirstOrDefault()?.Descendants("span").FirstOrDefault()?.InnerText);


            var ingredients = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients-list")).FirstOrDefault();
            if (ingredients != null)
            {
                var lines = ingredients.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(lines.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directions = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("steps-list")).FirstOrDefault();
            if (directions != null)
            {
                // Every p under the steps container becomes one direction line, including
                // paragraphs nested deeper inside it.
                var lines = directions.Descendants("p").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(lines.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            return Task.FromResult(true);
        }
    }
}
