/*
 * Fills a Recipe from a tesco.com page by finding sections through their h2 headings rather than
 * through classes. The title is taken from the whole document, while the ingredients, method and
 * image are searched within recipeNode.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Tesco : EmptyProvider
    {
        public override string Host { get { return "tesco.com"; } }

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants("h1").Where(c => c.GetAttributeValue("class", "") == "recipe-detail__headline").Select(d => d.InnerText).FirstOrDefault();

            // The heading text must equal "Ingredients" exactly, with no surrounding whitespace.
            // Its parent is then taken as the section that holds the list.
            var ingredientsNode = recipeNode.Descendants("h2").Where(c => c.InnerText == "Ingredients").FirstOrDefault()?.ParentNode;
            if (ingredientsNode != null)
            {
                // li and h3 nodes are gathered in document order, so each h3 sub-heading becomes
                // its own line ahead of the items that follow it.
                var ingredients = ingredientsNode.Descendants().Where(n => n.Name == "li" || n.Name == "h3").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode.Descendants("h2").Where(c => c.InnerText == "Method").FirstOrDefault()?.ParentNode;
            if (directionsNode != null)
            {
                // Any h3 sub-headings are passed to ConvertListToNumberedLines as entries
                // alongside the steps.
                var directions = directionsNode.Descendants().Where(n => n.Name == "li" || n.Name == "h3").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // src is read from the element that carries the recipe-detail__img class itself, not
            // from an img beneath it. With no such element, imageUri is null and loading is
            // skipped.
            var imageUri = recipeNode
                .Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-detail__img"))
                .Select(n => n.GetAttributeValue("src", ""))
                .FirstOrDefault();

            if (imageUri != null)
            {
                await LoadImage(uri, recipe, loadImage, imageUri);
            }
        }
    }
}
