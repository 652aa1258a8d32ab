/*
 * Importer for barefootcontessa.com: the base step strips markup from the directions, then the
 * ingredients are rebuilt from the JSON recipeIngredient array, one cleaned plain-text line per
 * entry.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class BarefootContessa : SchemaOrgJsonWithHtmlDirections
    {
        public override string Host => "barefootcontessa.com";

        public override bool AddDirectionLineNumbers => true;

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            base.CustomParse(uri, htmlDoc, recipe, loadImage);

            if (this.json != null)
            {
                JToken recipeIngredient = this.json.SelectToken("recipeIngredient");
                // Only a non-empty array whose first element is a plain value is used; an array of
                // objects, an empty array or no JSON leaves the ingredients as they were.
                if (recipeIngredient != null && recipeIngredient is JArray && recipeIngredient.Count() > 0 && recipeIngredient[0] is JValue)
                {
                    IEnumerable<string> ingredients = ((JArray)recipeIngredient).Select(s => s.Value<string>());
                    if (ingredients.Count() == 1)
                    {
                        // When the whole list comes as one string, e.g. "1 egg\n2 cups flour", it
                        // is split on line breaks into two entries.
                        ingredients = ingredients.First().Split(new char[] { '\n', '\r' });
                    }

                    // Each entry is wrapped in a div and parsed, so any tags inside it are dropped
                    // and only its text is kept.
                    recipe.Ingredients = ingredients.Select(s => HtmlNode.CreateNode("<div>" + s + "</div>").InnerText.CleanWhiteSpace()).ConvertListToSeparateLines();
                }
            }

            return Task.FromResult(true);
        }
    }
}
