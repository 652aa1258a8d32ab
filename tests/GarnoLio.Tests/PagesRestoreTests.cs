/*
 * The test runs a round trip from the import/export page. A recipe with tags, an ampersand and a
 * blank line is saved, and a snapshot is taken of every non-deleted recipe's stored fields. The
 * test then exports a backup through the page and takes the newest GarnoLio_*.zip from the
 * downloads folder. After that, it renames the recipe and restores the backup twice, first by
 * sharing the zip to the app and then through the page's picker button. After each restore the
 * snapshot must equal the one taken before the export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Support.Design.Widget;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// A backup exported from the import/export page is shared back to the app and restored
    /// through the same page, over the data it was made from.
    /// </summary>
    [Collection("Core")]
    public class PagesRestoreTests : DevicePageTests
    {
        /// <summary>
        /// Environment.NewLine is used for line breaks, so field text matches what the platform
        /// writes.
        /// </summary>
        private static readonly string NL = System.Environment.NewLine;

        public PagesRestoreTests(CoreFixture fixture)
            : base(fixture)
        {
        }

        [Fact]
        public async Task A_backup_exported_from_the_page_and_shared_back_restores_every_recipe_unchanged()
        {
            // The fields hold markup tags, "&" and a double line break, so any change to them
            // during export or restore shows up in the snapshot.
            var recipe = new Recipe
            {
                Title = "Restored on the page",
                Ingredients = "<b>Dough</b>" + NL + "2 cups <i>strong</i> flour & salt",
                Directions = "Knead." + NL + NL + "<b><i>Rest</i></b> 1 hour.",
                Notes = "From <b>gran</b>",
            };
            await recipe.AddUpdateRecipe();
            // Each recipe is read again with GetById for its full record and sorted by Id, so the
            // comparison does not depend on order. A null AddedDate joins as an empty part.
            Func<List<string>> texts = () => new RecipeRepository().GetAllExceptDeleted().Select(r => new RecipeRepository().GetById(r.Id)).OrderBy(r => r.Id)
                .Select(r => string.Join("|", r.Id, r.Title, r.Ingredients, r.Directions, r.Notes, r.AddedDate?.Ticks)).ToList();
            var before = texts();

            // Setting SelectedItemId directly opens the settings tab, and the loop is then pumped.
            Device.TopActivity.FindViewById<BottomNavigationView>(Resource.Id.bottomNavigationView).SelectedItemId = Resource.Id.miBottomNavigationSettings;
            Device.RunUntilIdle(50);
            Tap(Resource.Id.lytImportFile);
            Tap(Resource.Id.button_ExportFile);
            WaitFor(() => Device.TopWindow is AlertDialog);
            PressPositive();
            var downloads = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path;
            // The newest matching zip by last write time is taken as this export. Last throws if
            // the folder holds no such file.
            var file = new DirectoryInfo(downloads).GetFiles("GarnoLio_*.zip").OrderBy(f => f.LastWriteTimeUtc).Last().FullName;

            // The recipe is renamed so that each restore has to overwrite a changed title to match
            // the snapshot.
            recipe.Title = "Renamed before the restore";
            await recipe.SaveChanges();
            SetPro(true);
            try
            {
                // Shared to the app, then picked with the page's restore button.
                Device.StartActivity(new Intent(Intent.ActionSend).SetType("application/zip").PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(new Java.IO.File(file))), null, -1);
                ConfirmImport();
                Assert.Equal(before, texts());

                recipe.Title = "Renamed again";
                await recipe.SaveChanges();
                // The second restore picks the same exported file through the device's picker.
                Device.PickedDocument = file;
                Tap(Resource.Id.button_ImportFile_FileNameGarnoLio);
                ConfirmImport();
            }
            finally
            {
                Device.PickedDocument = null;
                SetPro(false);
            }

            Assert.Equal(before, texts());
        }

        /// <summary>
        /// Waits for a dialog titled Import recipes and presses positive, then does it once more,
        /// so the flow must show two such dialogs in a row.
        /// </summary>
        private static void ConfirmImport()
        {
            WaitFor(() => Device.TopWindow is AlertDialog && ((AlertDialog)Device.TopWindow).Title == AppResources.ImportFile_Import_recipes);
            PressPositive();
            WaitFor(() => Device.TopWindow is AlertDialog && ((AlertDialog)Device.TopWindow).Title == AppResources.ImportFile_Import_recipes);
            PressPositive();
        }
    }
}
