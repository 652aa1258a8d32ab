/*
 * Importer for gaultmillau.ch that, after the schema.org JSON parse, replaces directions and
 * ingredients with the raw string values of the recipeInstructions and recipeIngredient tokens.
 */
using System.Net.Http;
using System;
using Newtonsoft.Json;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using Newtonsoft.Json.Linq;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class GaultMillauCh : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "gaultmillau.ch";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            JToken recipeInstructions = json.SelectToken("recipeInstructions");
            if (recipeInstructions != null)
            {
                // The explicit cast expects a string token; tab characters are stripped from the
                // result.
                recipe.Directions = ((string)recipeInstructions).Replace("\t", "");
            }

            JToken recipeIngredient = json.SelectToken("recipeIngredient");
            if (recipeIngredient != null)
            {
                // Replaces any ingredients set earlier with the token's string as a single value,
                // with no list splitting.
                recipe.Ingredients = (string)recipeIngredient;
            }

            return Task.FromResult(true);
        }
    }
}
