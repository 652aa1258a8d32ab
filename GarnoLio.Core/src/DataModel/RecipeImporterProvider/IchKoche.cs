using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// Importer for ichkoche.at that fills in the ingredients and directions which the Microdata
    /// parse handles badly.
    /// </summary>
    public class IchKoche : Microdata
    {
        public override string  Host
        {
            get
            {
                return "ichkoche.at";
            }
        }

        public override Task CustomParse(Uri uri, HtmlAgilityPack.HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The Ingredients aren't Microdata so let's handle them here.
            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredient").Select(n => n.InnerText);
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

            // Find the node containing the instructions
            // They use BR tags to sperate lines, but they aren't properly encoded for an HTML, so we need to do it ourselves
            var directions = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "").Split(' ').Contains("recipeInstructions")).FirstOrDefault()?.InnerText;
            if (directions != null)
            {
                // Some of the direction lines may be empty after this process - let's filter those out
                var splitDirections = directions.Split('\n', '\r').Select(d => Utils.CleanWhiteSpace(d)).Where(s => !String.IsNullOrWhiteSpace(s) && s != "<br />").Select(s => s);

                // HTML page has "BR" tags in plain text, which parsing will have converted to new lines
                recipe.Directions = Utils.ConvertListToNumberedLines(splitDirections.Select(direction => direction), AddDirectionLineNumbers);                
            }

            return Task.FromResult(true);
        }
    }
}
