/*
 * Reads a markbittman.com recipe page into a Recipe. The first h1 under recipeNode gives the
 * title. The ingredients and instructions are found through h3 headings whose parents hold p
 * elements. A completed task is returned because nothing is awaited.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class MarkBittman : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "markbittman.com";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode
                .Descendants("h1")
                .Select(d => d.InnerText)
                .FirstOrDefault();
            // The heading text must equal INGREDIENTS exactly, case and surrounding whitespace
            // included. Its parent element is the container whose p descendants are read.
            var ingredientsParentNode = recipeNode.Descendants("h3")
                .Where(c => c.InnerText == "INGREDIENTS").FirstOrDefault()?.ParentNode;
            if (ingredientsParentNode != null)
            {
                // InnerHtml is split instead of InnerText, which would drop the <br> markers. A
                // paragraph a<br>b gives two entries, and only the exact text <br> splits.
                var ingredientList = ingredientsParentNode
                        .Descendants()
                        .Where(n => n.Name == "p")
                        .SelectMany(d => d.InnerHtml.Split(new string[] { "<br>" }, StringSplitOptions.None));

                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                    ingredientList.Select(s => Utils.CleanWhiteSpace(s))
                );
            }

            var directionsParentNode = recipeNode.Descendants("h3")
                .Where(c => c.InnerText == "INSTRUCTIONS").FirstOrDefault()?.ParentNode;
            if (directionsParentNode != null)
            {
                var directionList = directionsParentNode
                        .Descendants()
                        .Where(n => n.Name == "p")
                        .Select(d => d.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    directionList.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers
                );
            }

            return Task.FromResult(true);
        }
    }
}
