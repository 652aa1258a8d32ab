/*
 * Rebuilds directions for greatbritishchefs.com from the inherited json's recipeInstructions
 * array, turning each HTML fragment returned by GetJsonArrayHowToDirections into plain text before
 * numbering.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class GreatBritishChefs : SchemaOrgJson
    {
        public override string Host => "greatbritishchefs.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var directions = json.SelectToken("recipeInstructions");
            // Goes ahead only for a non-empty JArray whose first entry is not null; otherwise
            // Directions is left as it was.
            if (directions != null && directions is Newtonsoft.Json.Linq.JArray && directions.Count() > 0
                && directions[0] != null)
            {
                var directionsHtml = GetJsonArrayHowToDirections(directions);
                var docHtml = new HtmlDocument();
                var directionsTxt = new List<string>();
                foreach (var directionHtml in directionsHtml)
                {
                    // LoadHtml replaces the reused document's content, so InnerText covers only
                    // the current fragment. For example, "<p>Heat the <b>oven</b></p>" gives "Heat
                    // the oven".
                    docHtml.LoadHtml(directionHtml);
                    directionsTxt.Add(docHtml.DocumentNode.InnerText);
                }
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    directionsTxt,
                    AddDirectionLineNumbers
                );
            }
            return Task.FromResult(true);
        }
    }
}
