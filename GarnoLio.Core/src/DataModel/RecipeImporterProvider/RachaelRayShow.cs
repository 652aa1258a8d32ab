/*
 * Imports recipes for one host with no structured-data base, scanning the whole document for the
 * first h1 as the title, the recipe-ingredients and recipe-instructions elements, a serving
 * element and an image. Classes are compared exactly, so elements with extra classes are skipped.
 * Script contents are stripped from the directions before any text is read, and the image load is
 * awaited last.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class RachaelRayShow : EmptyProvider
    {
        public override string Host => "rachaelrayshow.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipeNode = htmlDoc.DocumentNode;
            if (recipeNode != null)
            {
                recipe.Title = recipeNode.Descendants()
                        .Where(c => c.Name == "h1").Select(d => d.InnerText).FirstOrDefault();

                var ingredientsNode = recipeNode.Descendants()
                    .Where(n => n.GetAttributeValue("class", "") == "recipe-ingredients").FirstOrDefault();
                if (ingredientsNode != null)
                {
                    var ingredients = ingredientsNode.Descendants()
                            .Where(c => (c.Name == "div" && c.GetAttributeValue("class", "") == "ingredient-group") || c.Name == "li")
                            .Select(n => n.InnerText);
                    recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
                }

                var directionsNode = recipeNode.Descendants().Where(n => n.GetAttributeValue("class", "") == "recipe-instructions").FirstOrDefault();
                if (directionsNode != null)
                {
                    // ToList copies the matches first, so the tree is not changed while it is
                    // enumerated; RemoveAll empties each script so its code does not leak into the
                    // paragraph InnerText.
                    foreach (var scriptNode in directionsNode.Descendants().Where(c => c.Name == "script").ToList())
                    {
                        scriptNode.RemoveAll();
                    }

                    // A paragraph may hold several steps separated by line breaks; each line
                    // becomes its own entry, and blank or "&nbsp;" lines are dropped.
                    var directions = directionsNode.Descendants()
                        .Where(c => c.Name == "p")
                        .Select(n => n.InnerText)
                        .SelectMany(all => 
                        all.Split('\n', '\r')
                        .Select(d => Utils.CleanWhiteSpace(d))
                        .Where(s => !string.IsNullOrWhiteSpace(s) && s != "&nbsp;")
                        .Select(s => s), (all, ingredient) => ingredient);

                    // Directions ignore AddDirectionLineNumbers here; for example, a paragraph
                    // holding "Heat oil." and "Add onion." on two lines yields two separate lines.
                    recipe.Directions = Utils.ConvertListToSeparateLines(directions.Select(s => Utils.CleanWhiteSpace(s)));
                }

                // The serving size comes from the element with id serving and is null when no such
                // element exists.
                recipe.ServingSize = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("id", "") == "serving").Select(n => Utils.CleanWhiteSpace(n.InnerText)).FirstOrDefault();

                // The image is searched only inside the directions; when those are missing, the
                // null-conditional leaves imageUrl null and no load is tried.
                var imageUrl = directionsNode?.Descendants("img").Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();

                if (!string.IsNullOrEmpty(imageUrl))
                {
                    await LoadImage(uri, recipe, loadImage, imageUrl);
                }
            }
        }
    }
}
