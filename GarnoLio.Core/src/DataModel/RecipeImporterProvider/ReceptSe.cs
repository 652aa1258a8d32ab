/*
 * Imports recipes from recept.se by reusing the schema.org JSON parsing of its base class and then
 * rebuilding the directions. CustomParse does nothing unless the inherited json object and its
 * recipeInstructions token are present.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// Places the website recept.se in an implementation of the abstract class <see cref="RecipeImporter"/>.
    /// </summary>
    public class ReceptSe : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "recept.se";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            if (json != null)
            {
                var instructions = json.SelectToken("recipeInstructions");
                if (instructions != null)
                {
                    // The instructions may be an object holding an itemListElement list or the
                    // list itself; the fallback lets one loop handle both shapes.
                    var list = instructions.SelectToken("itemListElement") ?? instructions;
                    // Each element is wrapped in a div and parsed so InnerText drops any markup,
                    // for example "<p>Stir</p>" becomes "Stir", before whitespace is cleaned and
                    // the lines are joined.
                    recipe.Directions = ConvertListToNumberedLines(from s in list let x = HtmlNode.CreateNode("<div>" + s + "</div>") select CleanWhiteSpace(x.InnerText), AddDirectionLineNumbers);
                }
            }
            // No work is awaited, so an already completed task is returned.
            return Task.FromResult(true);
        }
    }
}
