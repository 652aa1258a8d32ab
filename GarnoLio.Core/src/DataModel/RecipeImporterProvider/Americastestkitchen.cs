/*
 * Recipe importer for americastestkitchen.com that builds on the schema.org JSON parser and adds
 * only directions, read from the page's instructions list when the recipe has none.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class AmericasTestKitchen : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "americastestkitchen.com";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Runs only when directions are still empty, so directions found earlier are never
            // overwritten.
            if (string.IsNullOrEmpty(recipe.Directions))
            {
                // Takes the first ol element that has any class token starting with
                // "instructions_instructionsList".
                var ol = htmlDoc.DocumentNode.Descendants("ol")
                    .Where(c => c.GetAttributeValue("class", "").Split(' ').Any(s => s.StartsWith("instructions_instructionsList")))
                    .FirstOrDefault();
                if (ol != null)
                {
                    // Collects every li, plus p elements with a class token starting with
                    // "instructions_instructionName", in document order, so section names appear
                    // between the steps they head.
                    var directions = ol.Descendants()
                        .Where(n => n.Name.ToLower() == "li" || (n.Name.ToLower() == "p" && n.GetAttributeValue("class", "").Split(' ').Any(s => s.StartsWith("instructions_instructionName"))))
                        .Select(n => n.InnerText);

                    // Each entry has its whitespace cleaned, and then the lines are joined,
                    // numbered or not depending on AddDirectionLineNumbers.
                    recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
                }
            }

            return Task.FromResult(true);
        }
    }
}
