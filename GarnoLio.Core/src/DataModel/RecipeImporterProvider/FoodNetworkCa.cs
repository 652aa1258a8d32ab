/*
 * Extends the microdata importer for one host, searching the whole HTML document rather than
 * recipeNode for the ingredient and direction containers, then loading the recipe image. Classes
 * are matched by splitting the class attribute on spaces, so an element carrying several classes
 * still matches. The image load is awaited only after the text fields are set.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class FoodNetworkCa : Microdata
    {
        public override string Host => "foodnetwork.ca";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            #region Ingredients

            // If no element carries this class, Ingredients keeps whatever value it had before.
            var ingredientsNode = htmlDoc.DocumentNode.Descendants()
                 .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients"))
                 .FirstOrDefault();

            if (ingredientsNode != null)
            {
                // Paragraphs and set-title elements are both kept, so section titles appear as
                // their own lines.
                var ingredients_List = ingredientsNode.Descendants().Where(c => c.Name.ToLower() == "p" || c.GetAttributeValue("class", "") == "recipe-setTitle")
                    .Select(s => Utils.CleanWhiteSpace(s.InnerText));

                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients_List);
            }

            #endregion

            #region Directions

            var directionsNode = htmlDoc.DocumentNode.Descendants()
                 .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipeInstructions"))
                 .FirstOrDefault();

            if (directionsNode != null)
            {
                var directions_List = directionsNode.Descendants().Where(n => n.Name.ToLower() == "p" || n.GetAttributeValue("class", "") == "recipe-setTitle")
                    .Select(n => n.InnerText);

                recipe.Directions = Utils.ConvertListToNumberedLines(directions_List.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            #endregion

            // The URL is read from data-src, not src; an image-marked img without data-src gives
            // an empty string, and then no load is attempted.
            var imageUrl = htmlDoc.DocumentNode.Descendants("img")
                .Where(c => c.GetAttributeValue("itemprop", "") == "image")
                .Select(n => n.GetAttributeValue("data-src", ""))
                .FirstOrDefault();

            if (!string.IsNullOrEmpty(imageUrl))
            {
                await LoadImage(uri, recipe, loadImage, imageUrl);
            }
        }
    }
}
