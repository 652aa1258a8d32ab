/*
 * Instagram importer that scans the page description of reels and posts for recipe text and
 * accepts a result with a title plus ingredients or directions.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Instagram : InstagramFacebook
    {
        public override string Host
        {
            get
            {
                return "instagram.com";
            }
        }

        public override bool IsValidRecipeFoundForCustomParser(Recipe recipe)
        {
            if (RecipeHasTitleAndEitherIngredientsOrDirections(recipe))
            {
                return true;
            }

            return false;
        }

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Segments keep their trailing slash, so "/p/abc" matches "p/" and "/reel/abc" matches
            // "reel/". Any other path leaves the recipe unchanged.
            if (uri.Segments.Contains("reels/") || uri.Segments.Contains("reel/") || uri.Segments.Contains("p/"))
            {
                await GetRecipeFromDescription(htmlDoc, recipe, ScanExtractRecipeFromTextSource.InstagramDescription);

            }
        }
    }
}
