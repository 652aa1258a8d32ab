/*
 * Importer for ndr.de that, after the schema.org JSON parse, rebuilds ingredients from a
 * comma-separated string stored under a "Zutaten:" key.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.DataModel;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using Newtonsoft.Json.Linq;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Ndr : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "ndr.de";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            if (json != null)
            {
                JToken recipeIngredient = json.SelectToken("recipeIngredient");
                if (recipeIngredient != null && recipeIngredient.HasValues)
                {
                    // Reads the "Zutaten:" key of the first child of recipeIngredient; when the
                    // key is missing, the null-conditionals give null and ingredients are left as
                    // they were.
                    string ingredientsString = recipeIngredient.First?["Zutaten:"]?.ToString();
                    if (!string.IsNullOrEmpty(ingredientsString))
                    {
                        // Example: "Mehl, Zucker , Eier" becomes the trimmed entries "Mehl",
                        // "Zucker" and "Eier", one per line.
                        var ingredientsList = ingredientsString.Split(',').Select(s => s.Trim()).ToList();
                        recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredientsList);
                    }
                }
            }

            return Task.FromResult(true);
        }
    }
}
