/*
 * TikTok importer that reads the video details from the page's embedded rehydration JSON. It scans
 * the video description for recipe text and then loads the video cover as the recipe image. A
 * result counts as valid once it has a title plus ingredients or directions.
 */
using System.Net.Http;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class TikTok : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "tiktok.com";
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
            // Finds the script element whose type is application/json and whose id is
            // __UNIVERSAL_DATA_FOR_REHYDRATION__, and takes its text as the JSON payload.
            var json = htmlDoc.DocumentNode.Descendants("script")
                .Where(c => c.GetAttributeValue("type", "") == "application/json" && c.GetAttributeValue("id", "") == "__UNIVERSAL_DATA_FOR_REHYDRATION__")
                .Select(n => n.InnerText)
                .FirstOrDefault();

            // A page without that script leaves the recipe unchanged.
            if (!string.IsNullOrEmpty(json))
            {
                var parsedJson = JObject.Parse(json);
                // Chains indexers with null-conditional access, so a missing intermediate key yields
                // null for the itemStruct null test.
                JToken itemStruct = parsedJson["__DEFAULT_SCOPE__"]?["webapp.video-detail"]?["itemInfo"]?["itemStruct"];
                if (itemStruct != null)
                {
                    // The description is HTML-decoded before scanning, so entities such as "&amp;"
                    // reach the text extractor as plain characters.
                    string description = WebUtility.HtmlDecode((string)itemStruct["desc"]);
                    await GetScannedRecipeFromText(recipe, description, ScanExtractRecipeFromTextSource.TikTokDescription);

                    // Reads the cover from the video object of itemStruct; the image is loaded
                    // only when that value is non-null, and the loadImage flag is passed through
                    // to LoadImage.
                    string image = (string)itemStruct["video"]["cover"];
                    if (image != null)
                    {
                        await LoadImage(uri, recipe, loadImage, image);
                    }
                }
            }
        }
    }
}
