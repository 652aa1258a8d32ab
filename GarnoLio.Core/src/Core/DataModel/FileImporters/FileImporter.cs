using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.Sync;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporter
    {
        /// <summary>
        /// Example: ("AccuChef", [".txt"]) gives "AccuChef .txt " followed by the localized file
        /// word. With no extensions it gives the name, one space, then that word.
        /// </summary>
        public static string FileNameDescription(string name, List<string> fileExtensions)
        {
            return name + " " + string.Join(", ", fileExtensions) + (fileExtensions.Any() ? " " : "") + Localization.Core.AppResources.App_File_lowercase;
        }

        // This function is used for fetching photos for any of our import file types
        public static byte[] ConvertPhotoFromUrlSyncOrAsync(string imageUrl)
        {
            try
            {
                // Everywhere except macOS, downloading and scaling to 720 happen in a single call.
                if (ServiceLocator.Application.AppOperatingSystem != "macOS") // On Desktop we can use any async
                {
                    return RunSyncOrAsyncForImport(async () =>
                    {
                        // Resize the downloaded image
                        return await ServiceLocator.ImageUtils.GetScaledImageFromUri(imageUrl, 720).ConfigureAwait(false);
                    });
                }
                else // On Mac, download the photo first and scale it afterwards
                {
                    byte[] imageBytes = RunSyncOrAsyncForImport(async () => { return await ServiceLocator.ImageUtils.GetImageBytesFromUri(imageUrl).ConfigureAwait(false); });
                    if (imageBytes != null)
                        return ServiceLocator.ImageUtils.GetScaledImageFromBytes(imageBytes, 720);
                    else
                        return null;
                }
            }
            catch (Exception)
            {
                // If this isn't done, then the user will get a popup for every photo in the file being imported
                return null;
            }
        }

        // On Windows run the task through AsyncHelper, elsewhere block on its result
        public static TResult RunSyncOrAsyncForImport<TResult>(Func<Task<TResult>> func)
        {
            // Only "Win10" goes through AsyncHelper. Every other value blocks on Result, which
            // wraps any failure in an AggregateException.
            var osArch = ServiceLocator.Application.AppOperatingSystem;
            if (osArch == "Win10")
            {
                return AsyncHelper.RunSync(func); // this runs the func on a synchronous context
            }
            else
            {
                return func().Result;
            }
        }

        /// <summary>
        /// Returns how many recipes were saved. The sequence may be lazy, so parsing and its
        /// exceptions can happen inside this loop. On cancel or failure, recipes already saved stay
        /// saved, and the finally block still queues a sync and turns sync back on.
        /// </summary>
        public static async Task<int> SaveAllRecipes(IEnumerable<Recipe> recipes, CancellationToken cancellationToken)
        {
            try
            {
                // Disable sync, so we don't send update notifications while importing in bulk.
                SyncManager.Instance.DisableSync(true);

                var recipeCount = 0;

                // Save all of the recipes.
                foreach (var recipe in recipes)
                {
                    // Checked only between recipes, so cancelling never stops in the middle of a
                    // save.
                    cancellationToken.ThrowIfCancellationRequested();
                    await recipe.AddUpdateRecipe();
                    recipe.ClearPhotos();
                    recipeCount++;
                }

                return recipeCount;
            }
            finally
            {
                // Send a bulk update notification.
                SyncManager.Instance.QueueRecipeSync(true);

                // Re-enable sync. Note that the call above won't sync until this happens.
                SyncManager.Instance.EnableSync();
            }
        }

        /// <summary>
        /// Normalizes a recipe in place. It throws if Id, ShareId or any linked id is present but
        /// invalid. An empty Id or ShareId becomes null, and other null text fields become empty.
        /// </summary>
        public static void CleanRecipeProperties(Recipe recipe)
        {
            if (!String.IsNullOrEmpty(recipe.Id))
                EnsureValidRecipeId(recipe.Id);
            else
                recipe.Id = null;

            if (!String.IsNullOrEmpty(recipe.ShareId))
            {
                // Verify ShareId is a valid GUID
                Guid shareIdGuid;
                // ShareId is stored in short-string form, so it is decoded before the check.
                if (!Guid.TryParseExact(GuidUtils.DecodeFromShortString(recipe.ShareId).ToString(), "D", out shareIdGuid))
                    throw new Exception("Invalid ShareId");
            }
            else
                recipe.ShareId = null;

            // Keeps only the first line, capped at 100 characters.
            recipe.Title = recipe.Title?.FirstLineOnly().Truncate(100) ?? string.Empty;

            // Each entry keeps its first line, capped at 100, and empties are dropped. Distinct is
            // case-sensitive but the sort is not, so ["b","B","a"] stays three entries and sorts
            // to ["a","b","B"].
            recipe.Courses =
                recipe.Courses?.Select(c => c.FirstLineOnly().Truncate(100)).Where(c => !string.IsNullOrEmpty(c)).Distinct().OrderBy(rc => rc, StringComparer.CurrentCultureIgnoreCase).ToList() ?? new List<string>();
            recipe.Categories =
                recipe.Categories?.Select(c => c.FirstLineOnly().Truncate(100)).Where(c => !string.IsNullOrEmpty(c)).Distinct().OrderBy(rc => rc, StringComparer.CurrentCultureIgnoreCase).ToList() ?? new List<string>();
            recipe.Collections =
                recipe.Collections?.Select(c => c.FirstLineOnly().Truncate(100)).Where(c => !string.IsNullOrEmpty(c)).Distinct().OrderBy(rc => rc, StringComparer.CurrentCultureIgnoreCase).ToList() ?? new List<string>();

            recipe.Source = recipe.Source?.FirstLineOnly().Truncate(1000) ?? string.Empty;

            recipe.ServingSize = recipe.ServingSize?.FirstLineOnly().Truncate(100) ?? string.Empty;
            // Out-of-range values are reset to 0, not clamped: 1500 becomes 0, not 1499.
            recipe.PreparationTime = recipe.PreparationTime >= 0 && recipe.PreparationTime <= 1499 ? recipe.PreparationTime : 0;
            recipe.CookingTime = recipe.CookingTime >= 0 && recipe.CookingTime <= 1499 ? recipe.CookingTime : 0;
            recipe.Rating = recipe.Rating >= 0 && recipe.Rating <= 5 ? recipe.Rating : 0;

            // Multi-line fields keep their line breaks and are only capped in length.
            recipe.Ingredients = recipe.Ingredients?.Truncate(20000) ?? string.Empty;
            recipe.Directions = recipe.Directions?.Truncate(20000) ?? string.Empty;
            recipe.Notes = recipe.Notes?.Truncate(20000) ?? string.Empty;

            recipe.NutServingSize = recipe.NutServingSize?.FirstLineOnly().Truncate(100) ?? string.Empty;

            // Only the first 100 linked ids are kept, and only those are checked.
            recipe.LinkedRecipeIds = recipe.LinkedRecipeIds?.Take(100).ToList() ?? new List<string>();

            foreach (var linkedRecipeId in recipe.LinkedRecipeIds)
            {
                EnsureValidRecipeId(linkedRecipeId);
            }
        }

        private static void EnsureValidRecipeId(string recipeId)
        {
            // Verify RecipeId/LinkedRecipeIds are valid GUIDs
            Guid recipeIdGuid;
            // Because ToString gives the lowercase hyphenated form, the id must already be in
            // exactly that form: uppercase letters, braces or missing hyphens are rejected.
            if (!Guid.TryParseExact(recipeId, "D", out recipeIdGuid) || recipeId != recipeIdGuid.ToString())
                throw new Exception("Invalid RecipeId");
        }
    }
}
