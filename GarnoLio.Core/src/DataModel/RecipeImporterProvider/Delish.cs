/*
 * Fills in directions for a provider built on SchemaOrgJson by reading each list item under the
 * element whose class is "direction-lists" and numbering the cleaned lines; the method runs
 * synchronously and returns an already completed task.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Delish : SchemaOrgJson
    {
        public override string Host => "delish.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The inherited recipeNode is searched, and the whole class attribute must equal
            // "direction-lists", so an element with extra classes is not found and Directions
            // keeps its earlier value.
            var directionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "direction-lists").FirstOrDefault();
            if (directionsNode != null)
            {
                var directions = directionsNode.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
