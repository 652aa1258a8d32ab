/*
 * Facebook importer that scans a reel's page description for recipe text and accepts the result
 * once it has a title plus ingredients or directions.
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
    public class Facebook : InstagramFacebook
    {
        public override string Host
        {
            get
            {
                return "facebook.com";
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
            // Uri.Segments keep their trailing slash, so "/reel/123" yields the segment "reel/"
            // and matches. Other URLs leave the recipe untouched.
            if (uri.Segments.Contains("reels/") || uri.Segments.Contains("reel/"))
            {
                await GetRecipeFromDescription(htmlDoc, recipe, ScanExtractRecipeFromTextSource.FacebookDescription);

            }
        }
    }
}
