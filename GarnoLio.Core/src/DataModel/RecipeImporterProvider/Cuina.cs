/*
 * Fills a Recipe from a cuina.cat page: title, ingredients and directions are found by class, and
 * the picture is taken from the first img in a figure of class "image" rather than from the open
 * graph tag. The div elements inside the ingredient block are emptied before reading, so that only
 * the li text is kept.
 */
using GarnoLio.Core.Interface;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Cuina : EmptyProvider
    {
        public override string Host => "cuina.cat";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, global::GarnoLio.Core.DataModel.Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "title").Select(d => d.InnerText).FirstOrDefault();

            var ingredientNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")).FirstOrDefault();
            if (ingredientNode != null)
            {
                // ToList takes a snapshot before the loop, so the tree is not changed while
                // Descendants is being enumerated. RemoveAll clears each div's children and
                // attributes in htmlDoc itself, so the query below reads the emptied tree.
                foreach (var div in ingredientNode.Descendants("div").ToList())
                {
                    div.RemoveAll();
                }
                // The block is looked up again with the same class test, and li elements at any
                // depth each give one line, cleaned of extra white space.
                var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")).First()
                    .Descendants().Where(c => c.Name == "li").Select(n => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(n.InnerText));
                recipe.Ingredients = global::GarnoLio.Core.Common.Utils
                    .ConvertListToSeparateLines(ingredients);
            }

            var directionNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("content-step")).FirstOrDefault();
            if (directionNode != null)
            {
                var directions = directionNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = global::GarnoLio.Core.Common.Utils.ConvertListToNumberedLines(directions.Select(s => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            var imageFigure = recipeNode.Descendants("figure").Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("image")).FirstOrDefault();
            if(imageFigure != null)
            {
                var imageNode = imageFigure.Descendants("img").FirstOrDefault();
                if (imageNode != null)
                {
                    // Attributes["src"] gives null when the img has no src, so Value is read
                    // only when the attribute is present.
                    var imageUrl = imageNode.Attributes["src"]?.Value;
                    if (!string.IsNullOrEmpty(imageUrl))
                    {
                        // Without a matching figure, img or non-empty src, no image is loaded,
                        // because this provider does not fall back to the open graph image.
                        await LoadImage(uri, recipe, loadImage, imageUrl);
                    }
                }
            }
        }
    }
}
