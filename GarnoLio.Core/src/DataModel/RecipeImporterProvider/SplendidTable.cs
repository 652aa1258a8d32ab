using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// Steps sit in plain p tags with no itemprop, so the JSON data does not supply them.
    /// </summary>
    public class SplendidTable : SchemaOrgJson
    {
        public override string Host { get { return "splendidtable.org"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Instructions are listed as p with no associated itemprop data.  Here we check for a story_body class, and then
            // skip the beginning until we hit the Directions <p> tag then return all <p> tags afterwards
            var method = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("story_body")).FirstOrDefault();
            if (method != null)
            {
                // The Directions heading is found by a case-insensitive prefix match; empty or
                // whitespace-only paragraphs are dropped so they do not take a step number.
                var methodSteps = method.Descendants().
                        SkipWhile(c => !(c.InnerText.StartsWith("Directions", StringComparison.CurrentCultureIgnoreCase)) ).       // Start after 'Directions'
                        Skip(1).                                    // Skip the 'Directions' line
                        Where(n => n.Name == "p" && !string.IsNullOrWhiteSpace(n.InnerText)). 
                        Select(n => n.InnerText.CleanWhiteSpace()); 
                // If the heading is missing, the sequence is empty and no steps are numbered.
                recipe.Directions = ConvertListToNumberedLines(methodSteps, AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }


    }
}
