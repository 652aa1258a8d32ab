/*
 * Fills a Recipe from a healthyfood.co.uk page, searching only under recipeNode. The title is the
 * first h1 under the first element with a "recipe-header" class token. The serving size comes from
 * an element whose whole class attribute is exactly "serving". Ingredients are read from itemprop
 * markup, or else from the list under an "Ingredients" heading. Directions come from the spans
 * under a "Method" heading.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class HealthyFood : EmptyProvider
    {
        public override string Host => "healthyfood.co.uk";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // name
            recipe.Title = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-header")).
                    FirstOrDefault()?.
                    Descendants("h1").
                    Select(d => d.InnerText).FirstOrDefault();
            
            // servings
            recipe.ServingSize = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("class", "") == "serving")
                .Select(n => n.InnerText)?
                .FirstOrDefault();

            // ingredients
            var ingredients = recipeNode.Descendants().
                Where(c => c.GetAttributeValue("itemprop", "") == "ingredients").
                Select(all => Utils.CleanWhiteSpace(all.InnerText));
                // Each element whose itemprop is exactly "ingredients" supplies one line, and its
                // text is cleaned before joining.
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);

            // This fallback runs only when the itemprop pass produced nothing. It takes every li
            // under the parent of the first h2 whose text is exactly "Ingredients", so list items
            // in sibling sections under that parent are included as well.
            if (string.IsNullOrEmpty(recipe.Ingredients))
            {
                var ingredientsParentNode = recipeNode.Descendants("h2").Where(c => c.InnerText == "Ingredients").FirstOrDefault()?.ParentNode;
                if (ingredientsParentNode != null)
                {
                    var listIngredients = ingredientsParentNode.Descendants("li")
                        .Select(n => n.InnerText);
                    recipe.Ingredients = Utils.ConvertListToSeparateLines(listIngredients.
                        Select(s => Utils.CleanWhiteSpace(s)));
                }
            }

            // directions
            var directionsParentNode = recipeNode.Descendants("h2").Where(c => c.InnerText == "Method").FirstOrDefault()?.ParentNode;
            // The heading must read exactly "Method". Every span under its parent becomes one
            // numbered step, and if there is no such heading, Directions keeps its earlier value.
            if (directionsParentNode != null)
            {
                var directions = directionsParentNode.Descendants("span")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.
                    Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // The task is returned already complete, because parsing here is synchronous.
            return Task.FromResult(true);
        }
    }
}
