/*
 * Fills a Recipe from an iambaker.net page. The title is the first h2 under recipeNode. The
 * serving size is the text of an element whose whole class attribute equals
 * "wprm-recipe-servings-container". Ingredients and directions are read from the first matching
 * container anywhere in the document, and group-heading divs are kept alongside list items so that
 * sections stay in order.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class IAmBaker : EmptyProvider
    {
        public override string Host => "iambaker.net";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // name
            recipe.Title = recipeNode.Descendants("h2").
                Select(d => d.InnerText).
                FirstOrDefault();

            // serving
            recipe.ServingSize = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("class", "") == "wprm-recipe-servings-container")
                .Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            var ingredientsDiv = htmlDoc.DocumentNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ')
                    .Contains("wprm-recipe-ingredients-container")).
                FirstOrDefault();
            // Descendants yields nodes in document order, so a group-name div such as "For the
            // frosting" appears just before the li items that follow it. The class test splits on
            // spaces, so "wprm-recipe-ingredient-group-name extra" still matches.
            if (ingredientsDiv != null)
            {
                var ingredients = ingredientsDiv.Descendants().
                    Where(c => (c.Name == "div" && c.GetAttributeValue("class", "").Split(' ')
                     .Contains("wprm-recipe-ingredient-group-name")) || c.Name == "li")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.
                    Select(s => Utils.CleanWhiteSpace(s)));
            }

            // directions
            var directionsDiv = htmlDoc.DocumentNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ')
                    .Contains("wprm-recipe-instructions-container")).
                FirstOrDefault();
            // Instruction group names are mixed in with the li steps in the same way. They go
            // through the same ConvertListToNumberedLines call, with AddDirectionLineNumbers
            // applied to the whole sequence.
            if (directionsDiv != null)
            {
                var directions = directionsDiv.Descendants().
                   Where(c => (c.Name == "div" && c.GetAttributeValue("class", "").Split(' ')
                    .Contains("wprm-recipe-instructions-group-name")) || c.Name == "li")
                   .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.
                    Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // The task is already complete on return, because nothing is awaited.
            return Task.FromResult(true);
        }
    }
}
