/*
 * Fills a Recipe from a foodanddrink.ca page by matching exact class values inside the inherited
 * recipeNode. It reads the title, ingredients, directions and serving size, then an image whose
 * alt text equals the title.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class FoodAndDrink : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "foodanddrink.ca";
            }
        }

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants("span").Where(c => c.GetAttributeValue("class", "") == "recipe_font").Select(d => d.InnerText).FirstOrDefault();

            // Only the first element whose class is exactly "ingredients" is used. Its text is
            // split on line breaks, each piece is cleaned and blank pieces are dropped, so the
            // empty piece between a CR and LF vanishes.
            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredients").Take(1)
                .Select(n => n.InnerText).SelectMany(all => all.Split('\n', '\r').Select(d => Utils.CleanWhiteSpace(d)).Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s), (all, ingredient) => ingredient);

            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);

            // Directions are split the same way, also dropping lines that are just the literal
            // "&nbsp;" entity text.
            var directions = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "directions").Take(1)
                .Select(n => n.InnerText).SelectMany(all => all.Split('\n', '\r').Select(d => Utils.CleanWhiteSpace(d)).Where(s => !string.IsNullOrWhiteSpace(s) && s != "&nbsp;").Select(s => s), (all, direction) => direction);

            // Directions are stored as plain lines, not numbered.
            recipe.Directions = Utils.ConvertListToSeparateLines(directions.Select(s => Utils.CleanWhiteSpace(s)));

            //NOTE: Their website just throws out nutrition readings all over the place without any count, no nutrition support for now

            recipe.ServingSize = recipeNode.Descendants("div").Where(c => c.GetAttributeValue("class", "") == "servingSize").Select(d => d.InnerText).FirstOrDefault();

            //Image load
            var src = recipeNode.Descendants("img").Where(n => n.GetAttributeValue("alt", "") == recipe.Title).Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
            // If no title was found, no alt value equals null, so no image is loaded.
            if (!string.IsNullOrEmpty(src))
                await LoadImage(uri, recipe, loadImage, src);
        }
    }
}
