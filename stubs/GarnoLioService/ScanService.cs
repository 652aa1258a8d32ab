// Part of the stand-in for the GarnoLio web service: its scan and extract calls.
using GarnoLio.Core.Interface.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLioService
{
    /// <summary>
    /// Scan reads the text of a recipe's photos (TextRecognizer) and keeps it under a new scan
    /// id; the extract calls read a recipe or one recipe part out of a kept scan, a pasted text
    /// or a social post's text (RecipeTextExtractor).
    /// </summary>
    public class ScanService
    {
        private readonly Dictionary<string, string> scans = new Dictionary<string, string>();

        public ScanResponse Scan(ScanRequest request)
        {
            var texts = new List<string>();
            int firstOrientation = -1;
            foreach (var photo in request.Photos ?? new List<byte[]>())
            {
                var (text, orientation) = TextRecognizer.Recognize(photo);
                texts.Add(text.Trim());
                firstOrientation = firstOrientation < 0 ? orientation : firstOrientation;
            }

            var scanId = Guid.NewGuid().ToString();
            scans[scanId] = string.Join("\n\n", texts);
            return new ScanResponse
            {
                ScanId = scanId,
                Text = scans[scanId],
                PageRotation = firstOrientation == 90 ? ScanPageRotation.Ninety
                    : firstOrientation == 180 ? ScanPageRotation.OneEighty
                    : firstOrientation == 270 ? ScanPageRotation.TwoSeventy
                    : ScanPageRotation.Zero
            };
        }

        public ScanExtractRecipeResponse ExtractRecipe(ScanExtractRecipeRequest request)
        {
            if (request.ScanId == null || !scans.TryGetValue(request.ScanId, out var text))
            {
                return new ScanExtractRecipeResponse();
            }

            var scannedRecipe = RecipeTextExtractor.Extract(text);
            return new ScanExtractRecipeResponse { ScannedRecipe = scannedRecipe, CombinedRecipe = Combine(request.Recipe, scannedRecipe) };
        }

        /// <summary>
        /// The scan's text, without its section headings, as the requested part; the whole text for
        /// ExtractProperty.None.
        /// </summary>
        public ScanExtractTextResponse ExtractText(ScanExtractTextRequest request)
        {
            if (request.ScanId == null || !scans.TryGetValue(request.ScanId, out var text))
            {
                return new ScanExtractTextResponse();
            }

            // A part marked on a page often takes its heading ("Ingredients", "Method") with it.
            var lines = text.Replace("\r\n", "\n").Split('\n').Where(line => request.ExtractProperty == ExtractProperty.None || !RecipeTextExtractor.IsHeading(line.Trim()));
            return new ScanExtractTextResponse { Text = CleanOrNull(string.Join("\n", lines), request.ExtractProperty) };
        }

        public ScanExtractRecipeFromPlainTextResponse ExtractRecipeFromPlainText(ScanExtractRecipeFromPlainTextRequest request)
        {
            var scannedRecipe = RecipeTextExtractor.Extract(request.Text);
            return new ScanExtractRecipeFromPlainTextResponse { ScannedRecipe = scannedRecipe, CombinedRecipe = Combine(request.Recipe, scannedRecipe) };
        }

        public ScanExtractTextFromPlainTextResponse ExtractTextFromPlainText(ScanExtractTextFromPlainTextRequest request)
        {
            return new ScanExtractTextFromPlainTextResponse { Text = CleanOrNull(RecipeTextExtractor.SplitPlainText(request.Text, request.ExtractProperty), request.ExtractProperty) };
        }

        /// <summary>
        /// A post's text holds a recipe when ingredients or directions are found in it.
        /// </summary>
        public ScanExtractRecipeFromTextResponse ExtractRecipeFromText(ScanExtractRecipeFromTextRequest request)
        {
            var scannedRecipe = RecipeTextExtractor.Extract(request.Text);
            var found = scannedRecipe.Ingredients != null || scannedRecipe.Directions != null;
            return new ScanExtractRecipeFromTextResponse { ScannedRecipe = found ? scannedRecipe : null };
        }

        private static string CleanOrNull(string text, ExtractProperty extractProperty)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            return extractProperty == ExtractProperty.None ? text.Trim() : RecipeTextExtractor.CleanForPart(text, extractProperty);
        }

        /// <summary>
        /// The recipe being edited, with each part it lacks taken from the scanned recipe.
        /// </summary>
        private static ScannedRecipe Combine(ScannedRecipe editing, ScannedRecipe scanned)
        {
            editing = editing ?? new ScannedRecipe();
            return new ScannedRecipe
            {
                Title = string.IsNullOrWhiteSpace(editing.Title) ? scanned.Title : editing.Title,
                Source = string.IsNullOrWhiteSpace(editing.Source) ? scanned.Source : editing.Source,
                ServingSize = string.IsNullOrWhiteSpace(editing.ServingSize) ? scanned.ServingSize : editing.ServingSize,
                PreparationTime = editing.PreparationTime > 0 ? editing.PreparationTime : scanned.PreparationTime,
                CookingTime = editing.CookingTime > 0 ? editing.CookingTime : scanned.CookingTime,
                Ingredients = string.IsNullOrWhiteSpace(editing.Ingredients) ? scanned.Ingredients : editing.Ingredients,
                Directions = string.IsNullOrWhiteSpace(editing.Directions) ? scanned.Directions : editing.Directions,
                Notes = string.IsNullOrWhiteSpace(editing.Notes) ? scanned.Notes : editing.Notes
            };
        }
    }
}
