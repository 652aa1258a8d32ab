/*
 * Sets directions for waitrose.com from the recipeInstructions token of the schema.org JSON held
 * in json, rather than from HTML.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Waitrose : SchemaOrgJson
    {
        public override string Host { get { return "waitrose.com"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var instructions = json.SelectToken("recipeInstructions");
            // Proceeds only for a non-empty JSON array with a first element. An object or a single
            // string value here leaves Directions unchanged.
            if (instructions != null
                && instructions is JArray
                && instructions.Count() > 0
                && instructions[0] != null)
            {
                List<string> ingredients = GetJsonArrayHowToDirections(instructions);
                // Stip out CRLF
                ingredients = ingredients.Select(s => s.Replace("\r\n", " ")).ToList();
                // Each CRLF pair has become a space, so "Heat oil.\r\nAdd onions" turns into "Heat
                // oil. Add onions". A lone \n or \r is kept.
                recipe.Directions = ConvertListToNumberedLines(ingredients, AddDirectionLineNumbers);
            }
            return Task.FromResult(true);
        }

    }
}
