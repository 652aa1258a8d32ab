/*
 * Fills a Recipe from a healthymealplans.com page. The title and serving size are read under
 * recipeNode: the title from an h1 with a "recipe-details-title" class token, and the servings
 * from the value attribute of the input whose id is "servings". Ingredients and directions are
 * instead found anywhere in htmlDoc.DocumentNode, each from the first element carrying the
 * matching class token.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class HealthyMealPlans : EmptyProvider
    {
        public override string Host => "healthymealplans.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // name
            recipe.Title = recipeNode.Descendants("h1").
                Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-details-title")).
                    Select(d => d.InnerText).
                    FirstOrDefault();

            // serving
            recipe.ServingSize = recipeNode.Descendants("input").
                Where(c => c.GetAttributeValue("id", "") == "servings")
                .Select(d => d.Attributes["value"].Value).FirstOrDefault();

            // ingredients
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ')
                    .Contains("recipe-ingredients")).
                    FirstOrDefault();
            // Each table row of the first "recipe-ingredients" element becomes one line. The row's
            // combined text is passed through Utils.CleanWhiteSpace before the lines are joined.
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("tr")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.
                    Select(s => Utils.CleanWhiteSpace(s)));
            }

            // directions
            var directionNodes = htmlDoc.DocumentNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ')
                    .Contains("recipe-directions")).
                    FirstOrDefault();
            // Each p inside the first "recipe-directions" element becomes one numbered step. When
            // that element is absent, Directions keeps its earlier value.
            if (directionNodes != null)
            {
                var directions = directionNodes.Descendants("p")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.
                    Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // The task is returned already completed.
            return Task.FromResult(true);
        }
    }
}
