/*
 * Post-processes a recipe read from ica.se by replacing its Directions with the text decoded
 * twice, then returns an already completed task.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class IcaSe : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "ica.se";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Unescape the directions that are incorrectly escaped for HTML
            recipe.Directions = WebUtils.HtmlDecode(WebUtils.HtmlDecode(recipe.Directions));
            // No asynchronous work is done here, so a finished task is returned.
            return Task.FromResult(true);
        }
    }
}
