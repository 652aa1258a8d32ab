/*
 * Fills a Recipe from a sharingcourage.com page. The title, servings and the ingredient and
 * direction lists are read from the whole document, but the image is read from recipeNode.
 * Ingredient and direction containers are matched on a single class token, so extra classes on the
 * element don't prevent a match. The method is async only so it can await LoadImage.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class SharingCourage : EmptyProvider
    {
        public override string Host { get { return "sharingcourage.com"; } }

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "content").Select(d => d.InnerText).FirstOrDefault();

            // The null-conditional leaves ServingSize null, instead of throwing, when no element
            // has exactly the class "item servings".
            recipe.ServingSize = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "item servings").FirstOrDefault()?.InnerText;

            // Splitting on spaces tests each class token: class="recipe ingredients" yields
            // ["recipe","ingredients"], so it matches.
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("directions")).FirstOrDefault();
            if (directionsNode != null)
            {
                var directions = directionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // imageUri is null when there is no recipe-intro element or no img inside it, and then
            // no image is loaded.
            var imageUri = recipeNode
                .Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-intro"))
                .FirstOrDefault()?.Descendants("img")
                .Select(n => n.GetAttributeValue("src", ""))
                .FirstOrDefault();

            if (imageUri != null)
            {
                await LoadImage(uri, recipe, loadImage, imageUri);
            }
        }
    }
}
