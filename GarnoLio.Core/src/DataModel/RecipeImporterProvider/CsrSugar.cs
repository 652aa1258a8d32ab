/*
 * Overrides only the directions of a csrsugar.com.au recipe, reading them from the first element
 * whose itemprop holds the recipeInstructions token and leaving every other field untouched in
 * this method.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class CsrSugar : SchemaOrgJson
    {
        public override string Host { get { return "csrsugar.com.au"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var directionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "").Split(' ').Contains("recipeInstructions")).FirstOrDefault();
            if (directionsNode != null)
            {
                // Every li at any depth under that element becomes one numbered direction; if
                // there is none, an empty sequence is passed on.
                var directions = directionsNode.Descendants().Where(n => n.Name == "li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
