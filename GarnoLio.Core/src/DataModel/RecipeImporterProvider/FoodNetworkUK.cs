/*
 * Extends the schema.org JSON importer for one host by rebuilding the directions when
 * recipeInstructions in the inherited json holds a single string of HTML rather than an array or
 * object.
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
    public class FoodNetworkUK : SchemaOrgJson
    {
        public override string Host => "foodnetwork.co.uk";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var steps = json.SelectToken("recipeInstructions");
            // Only a plain JSON value is handled here; other shapes of recipeInstructions leave
            // Directions untouched.
            if (steps != null && steps is JValue)
            {
                var stepsString = (string)steps;

                if (steps != null)
                {
                    // Wrapping the string in a div gives it one root, so several top-level
                    // paragraphs or list items all become descendants.
                    var stepsNode = HtmlNode.CreateNode($"<div>{stepsString}</div>");

                    recipe.Directions = Utils.ConvertListToNumberedLines(stepsNode.Descendants()
                        .Where(n => n.Name == "p" || n.Name == "li")
                        .Select(n => Utils.CleanWhiteSpace(n.InnerText))
                        .Where(s => !string.IsNullOrEmpty(s)), AddDirectionLineNumbers);

                    // If no non-empty p or li text is found, the raw string is kept as the
                    // directions.
                    if (string.IsNullOrEmpty(recipe.Directions))
                    { 
                        recipe.Directions = stepsString;
                    }
                }
            }
            return Task.FromResult(true);
        }
    }
}
