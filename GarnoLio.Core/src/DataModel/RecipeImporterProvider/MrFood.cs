/*
 * Adds numbered directions from the list items under the first element, anywhere in the document,
 * whose classes include "stepByStepInstructionsDiv"; without that element Directions is left
 * untouched.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class MrFood : SchemaOrgJson
    {
        public override string Host => "mrfood.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Splitting the class on spaces lets the element carry other classes as well, unlike
            // an exact comparison.
            var stepsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("stepByStepInstructionsDiv")).FirstOrDefault();

            if (stepsNode != null)
            {
                var steps = stepsNode.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
