/*
 * Fills only the ingredients and directions of a Recipe from a veganrecipeclub.org.uk page. The
 * parent of the first h3 whose text starts with "Ingredients" serves as the container for both
 * lists.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class VeganRecipeClub : EmptyProvider
    {
        public override string Host { get { return "veganrecipeclub.org.uk"; } }

        public override System.Threading.Tasks.Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var mainNode = recipeNode.Descendants("h3").Where(c => c.InnerText.StartsWith("Ingredients")).FirstOrDefault()?.ParentNode;

            // nodeUl is null only when no such heading exists. If the heading exists but its
            // container holds no ul, the sequence is empty and Ingredients is still set.
            var nodeUl = mainNode?.Descendants("ul");
            if (nodeUl != null)
            {
                // Items from every ul in the container are joined in document order, and the ol
                // lists are read the same way for directions.
                var ingredients = nodeUl.SelectMany(n => n.Descendants("li")).Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var nodeOl = mainNode?.Descendants("ol");
            if (nodeOl != null)
            {
                var directions = nodeOl.SelectMany(n => n.Descendants("li")).Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return System.Threading.Tasks.Task.FromResult<bool>(true);
        }
    }
}
