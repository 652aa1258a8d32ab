/*
 * Sets ingredients and directions for pressureluckcooking.com from two lists under recipeNode,
 * found by the class tokens "ingredients" and "instructions". The li texts of each list are
 * whitespace-cleaned. Ingredients become separate lines, and the steps go to
 * ConvertListToNumberedLines along with the AddDirectionLineNumbers flag.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class PressureLuckCooking : Microdata
    {
        public override string Host { get { return "pressureluckcooking.com"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Ingredients
            var ingredientUl = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")).
                FirstOrDefault();

            // Tokens are compared whole, so a class such as "ingredients-wrap" does not match
            // "ingredients".
            if (ingredientUl != null)
            {
                var ingredients = ingredientUl.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Ingredients = ConvertListToSeparateLines(ingredients.Select(s => s.CleanWhiteSpace()));
            }

            // Directions
            var instructionUl = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("instructions")).
                FirstOrDefault();
            // If there is no instructions element, Directions keeps any value it already had.
            if (instructionUl != null)
            {
                var parsedMethodSteps = instructionUl.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Directions = ConvertListToNumberedLines(parsedMethodSteps.Select(s => s.CleanWhiteSpace()), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }


    }
}
