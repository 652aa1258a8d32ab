/*
 * Extends the microdata importer for one host, replacing ingredients and directions with lists
 * read from page classes and deriving cooking time from two time fields. Every lookup is scoped to
 * the inherited recipeNode, and a missing container leaves the matching recipe field as it was.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Epicurious : Microdata
    {
        public override string Host => "epicurious.com";
        /// <summary>
        /// Turns on numbering of the direction lines passed to ConvertListToNumberedLines below.
        /// </summary>
        public override bool AddDirectionLineNumbers => true;

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            #region Ingredients

            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredient-groups").FirstOrDefault();

            if (ingredientsNode != null)
            {
                // Bold elements are kept alongside ingredient items, so group headings appear as
                // their own lines among the ingredients.
                var ingredients_List = ingredientsNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredient" || c.Name == "strong")
                    .Select(n => n.InnerText);

                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients_List.Select(s => Utils.CleanWhiteSpace(s)));
            }

            #endregion

            #region Directions

            var directionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeInstructions")
                .FirstOrDefault();

            if (directionsNode != null)
            {
                var directions_List = directionsNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "preparation-step" || c.Name == "strong")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions_List.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            #endregion

            // FirstOrDefault yields the type's default when no active-time entry exists.
            recipe.PreparationTime = recipeNode.Descendants("dd").Where(c => c.GetAttributeValue("class", "") == "active-time")
                .Select(c => Utils.ParseTime(c.InnerText)).FirstOrDefault();

            var totalTime = recipeNode.Descendants("dd")
                    .Where(c => c.GetAttributeValue("class", "") == "total-time")
                    .Select(c => Utils.ParseTime(c.InnerText)).FirstOrDefault();

            // Cooking time is total minus active time; for example, a total of 45 and an active
            // time of 15 give 30. When the total is not larger, including when it is absent,
            // CookingTime is left untouched.
            if (totalTime > recipe.PreparationTime)
            {
                recipe.CookingTime = (totalTime - recipe.PreparationTime);
            }

            return Task.FromResult(true);
        }
    }
}
