/*
 * Fills a Recipe from a thechubbyvegetarian.com page. It first points recipeNode at the element
 * with id "recipe", then reads the title, ingredients and directions beneath it, while the image
 * is searched across the whole document. Ingredients are built from text nodes split on line
 * breaks rather than from list items.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class TheChubbyVegetarian : EmptyProvider
    {
        public override string Host { get { return "thechubbyvegetarian.com"; } }

        public override async System.Threading.Tasks.Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Every later recipeNode search depends on this assignment, so it must stay first.
            recipeNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("id", "") == "recipe").FirstOrDefault();
            recipe.Title = recipeNode.Descendants("h2").Select(d => d.InnerText).FirstOrDefault();

            // For each p in the first recipeList element, every text node is split on \n and \r:
            // "a\r\nb" gives "a", "", "b", and the blank piece is dropped, as is a literal "<br
            // />". Without a recipeList element the empty sequence is used, so Ingredients is
            // still assigned.
            var ingredients = from all in (recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipeList")).FirstOrDefault()?.Descendants("p") ?? Enumerable.Empty<HtmlNode>())
                              from ingredient in all.Descendants("#text").SelectMany(n2 => n2.InnerText.Split('\n', '\r')
                              .Select(d => Utils.CleanWhiteSpace(d))
                              .Where(s => !String.IsNullOrWhiteSpace(s) && s != "<br />")
                              .Select(s => s))
                              select ingredient;

            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

            var directionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipeDirections")).FirstOrDefault();
            if (directionsNode != null)
            {
                var ingredients2 = directionsNode.Descendants("p").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(ingredients2.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // Only a class attribute exactly equal to "image" matches.
            var imageUri = htmlDoc.DocumentNode
                .Descendants().Where(c => c.GetAttributeValue("class", "") == "image").FirstOrDefault()
                ?.Descendants("img")
                .Select(n => n.GetAttributeValue("src", ""))
                .FirstOrDefault();

            if (imageUri != null)
            {
                await LoadImage(uri, recipe, loadImage, imageUri);
            }
        }
    }
}
