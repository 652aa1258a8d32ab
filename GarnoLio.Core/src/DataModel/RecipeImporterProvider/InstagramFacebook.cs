using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class InstagramFacebook : EmptyProvider
    {
        /// <summary>
        /// Tries the longest meta description first and the og:title second, and stops at the first
        /// text that produces a valid recipe.
        /// </summary>
        public async Task GetRecipeFromDescription(HtmlDocument htmlDoc, Recipe recipe, ScanExtractRecipeFromTextSource scanExtractRecipeFromTextSource)
        {
            string description1 = htmlDoc.DocumentNode.Descendants("meta")
                .Where(c => c.GetAttributeValue("name", "") == "description")
                .Select(n => n.GetAttributeValue("content", ""))
                .FirstOrDefault() ?? string.Empty;

            string description2 = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("property", "") == "og:description")
                .Select(n => n.GetAttributeValue("content", ""))
                .FirstOrDefault() ?? string.Empty;

            string title = htmlDoc.DocumentNode.Descendants()
                    .Where(c => c.GetAttributeValue("property", "") == "og:title")
                    .Select(n => n.GetAttributeValue("content", ""))
                    .FirstOrDefault() ?? string.Empty;

            // On equal lengths the name="description" text wins.
            var longest = description1.Length >= description2.Length ? description1 : description2;
            // put them both in a set so don't duplicate to extract from
            var textsToTry = new HashSet<string> { longest, title }
                .OrderByDescending(s => s.Length)
                .ToList();

            // Special case: If text is too long, as indicator if text contains both recipe and extracted video comments concatenated, remove extraneous comments
            if (textsToTry.Count > 1 && textsToTry[0].Contains(Core.Common.Utils.TrimStartAndEndCharacters(textsToTry[1], 50)))
            {
                // If the title is a substring of text, then the text contains the title. By virtue of the ordering, we shouldn't be removing whatever the recipe was
                textsToTry.RemoveAt(1);
            }

            foreach (var textToTry in textsToTry)
            {
                string decodedDescription = WebUtility.HtmlDecode(textToTry);
                // Every attempt scans into the same recipe, so a later attempt starts from
                // whatever fields the earlier one filled in.
                await GetScannedRecipeFromText(recipe, decodedDescription, scanExtractRecipeFromTextSource);

                if (IsValidRecipeFoundForCustomParser(recipe))
                {
                    break;
                }
            }
        }
    }
}
