/*
 * Reads a mobkitchen.co.uk recipe page into a Recipe. The first h1 under recipeNode gives the
 * title. One container, found through an Ingredients: heading, supplies both the ingredient list
 * and the direction list. A completed task is returned.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class MobKitchen : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "mobkitchen.co.uk";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode
                .Descendants("h1")
                .Select(d => d.InnerText)
                .FirstOrDefault();

            // The container is the parent of the h2 reading exactly Ingredients:. If that heading
            // is missing, neither Ingredients nor Directions is touched.
            var editorNode = recipeNode.Descendants("h2")
                .Where(c => c.InnerText == "Ingredients:").FirstOrDefault()?.ParentNode;

            if (editorNode != null)
            {
                // The first ul gives the ingredients. If there is no ul, the code falls back to an
                // empty sequence, so Ingredients is still assigned, from no items.
                var ingredientList = editorNode.Descendants("ul")
                    .FirstOrDefault()?.Descendants("li").Select(n => n.InnerText) ?? Enumerable.Empty<string>();

                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                        ingredientList.Select(s => Utils.CleanWhiteSpace(s))
                );

                // The same fallback applies to the first ol, so Directions is always assigned once
                // the container exists.
                var preparationList = editorNode.Descendants("ol")
                    .FirstOrDefault()?.Descendants("li").Select(n => n.InnerText) ?? Enumerable.Empty<string>();

                recipe.Directions = Utils.ConvertListToNumberedLines(
                    preparationList.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers
                );
            }

            return Task.FromResult(true);
        }
    }
}
