using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// Importer for koket.se that cleans up the serving size from the JSON parse.
    /// </summary>
    public class KoketSe : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "koket.se";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Sometimes we'll get a "null" string concatenated in some recipes, we'll clean that up
            recipe.ServingSize = Utils.TrimEnd(recipe.ServingSize, " null");

            // Null is tought to check for, so just check if it ends in the null keyword
            return Task.FromResult(true);
        }
    }
}
