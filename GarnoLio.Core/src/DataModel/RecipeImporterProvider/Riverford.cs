/*
 * Fills a recipe from elements whose class attribute equals a fixed name. It reads the title,
 * serving size and preparation and cooking times, li items of recipe-ingredients as lines and li
 * items of recipe-method as numbered steps. The image is taken from the recipe-packshot element
 * anywhere in the whole document and passed to LoadImage.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Riverford : EmptyProvider
    {
        public override string Host => "riverford.co.uk";

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The whole class attribute is compared, so an element carrying any extra class is not
            // matched.
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-title").Select(d => d.InnerText).FirstOrDefault();
            recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-quick-info__serves").Select(d => d.InnerText).FirstOrDefault();
            recipe.PreparationTime = Utils.ParseTime(recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-prep-time").Select(d => d.InnerText).FirstOrDefault());
            recipe.CookingTime = Utils.ParseTime(recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-cook-time").Select(d => d.InnerText).FirstOrDefault());

            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-ingredients").FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredientList = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredientList.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-method").FirstOrDefault();
            if (directionsNode != null)
            {
                var directionList = new List<string>();
                foreach (var li in directionsNode.Descendants("li"))
                {
                    // Each step's first h4 is removed before InnerText is read so its heading text
                    // stays out of the step; this changes the parsed document itself.
                    var child = li.Descendants("h4").FirstOrDefault();
                    if (child != null)
                    {
                        child.ParentNode.RemoveChild(child);
                    }
                    directionList.Add(li.InnerText);
                }
                recipe.Directions = Utils.ConvertListToNumberedLines(directionList.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // The data-srcset value is split on spaces and commas, and the last token ending in
            // jpg is kept: a.jpg 400w, b.jpg 800w gives b.jpg. A missing element or attribute, or
            // no jpg token, yields null, and no image is loaded.
            var imageUrl = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-packshot").FirstOrDefault()?.Descendants("img").Select(n => n.GetAttributeValue("data-srcset", "")).FirstOrDefault()?.Split(' ', ',').Where(s => s.EndsWith("jpg")).LastOrDefault();
            if (imageUrl != null)
            {
                await LoadImage(uri, recipe, loadImage, imageUrl);
            }
        }
    }
}
