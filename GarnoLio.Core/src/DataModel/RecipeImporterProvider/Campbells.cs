/*
 * Extends SchemaOrgJson for campbells.com, setting ingredients and directions from the inherited
 * json object when it is present.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using System.Collections.Generic;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Campbells : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "campbells.com";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            if (json != null)
            {
                //Ingredients
                var ingredients = json.SelectToken("ingredients");
                // Each ingredient token is cast to string and wrapped in a div so HtmlAgilityPack
                // drops any markup. For example, "<b>1 cup</b> rice" becomes "1 cup rice" before
                // whitespace cleanup.
                if (ingredients != null)
                    recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(HtmlNode.CreateNode("<div>" + (string)s + "</div>").InnerText)));

                //Directions
                var directions = json.SelectToken("recipeInstructions");
                // Only an array whose first item is itself an array is handled, and that inner
                // array goes to GetJsonArrayHowToDirections. Any other shape leaves Directions
                // unchanged.
                if (directions != null && directions is JArray && directions.Count() > 0 && directions[0] is JArray)
                {
                    List<string> lines = GetJsonArrayHowToDirections(directions[0]);
                    recipe.Directions = Utils.ConvertListToNumberedLines(lines, AddDirectionLineNumbers);
                }
            }

            return Task.FromResult(true);
        }
    }
}
