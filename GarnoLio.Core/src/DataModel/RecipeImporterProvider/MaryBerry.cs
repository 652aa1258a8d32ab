/*
 * Reads a maryberry.co.uk recipe page into a Recipe. The title, ingredients and directions are
 * taken from under recipeNode through heading text. An image URL is then searched for in the whole
 * document. This is the only step awaited, and LoadImage is called only when a URL was found,
 * receiving the page uri and the loadImage flag.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class MaryBerry : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "maryberry.co.uk";
            }
        }

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode
                .Descendants("h1")
                .Select(d => d.InnerText)
                .FirstOrDefault();
            var ingredientsRecipeNode = recipeNode.Descendants("h3")
                .Where(c => c.InnerText == "Ingredients").FirstOrDefault()?.ParentNode;
            if (ingredientsRecipeNode != null)
            {
                var ingredientList = ingredientsRecipeNode
                        .Descendants()
                        .Where(c => c.Name == "p" || c.Name == "li")
                        .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                    ingredientList.Select(s => Utils.CleanWhiteSpace(s))
                );
            }

            // Any element, not only headings, is tested. The first in document order whose whole
            // InnerText equals INSTRUCTIONS wins, and its grandparent is taken as the container.
            // If nothing matches, the ?. chain yields null.
            var instructionNode = recipeNode.Descendants()
                .Where(c => c.InnerText == "INSTRUCTIONS").FirstOrDefault()?.ParentNode.ParentNode;
            if (instructionNode != null)
            {
                var directionList = instructionNode.Descendants("ol").FirstOrDefault()
                    ?.Descendants("li")
                    .Select(d => d.InnerText);
                // directionList is null when the container holds no ol, leaving Directions
                // unchanged.
                if (directionList != null)
                {
                    recipe.Directions = Utils.ConvertListToNumberedLines(
                        directionList.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers
                    );
                }
            }

            // The image is looked up across the whole document. Here the class must equal Images
            // as a whole value, not as one token among several.
            string imageUrl = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "Images")
                .FirstOrDefault()?.Descendants("img")
                .Select(n => n.GetAttributeValue("src", ""))
                .FirstOrDefault();

            if (imageUrl != null)
            {
                await LoadImage(uri, recipe, loadImage, imageUrl);
            }
        }
    }
}
