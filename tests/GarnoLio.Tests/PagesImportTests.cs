/*
 * Each test drives the import/export page on the device and checks the message of the last dialog
 * it shows. Every row from Files names an import button by its Resource.Id field, a file name, the
 * file's bytes and the title that should be stored afterwards. ImportWithButton writes the bytes
 * into a fresh temporary folder, points the device's picker at that file and turns pro on. It then
 * taps through from the settings tab and reads the closing dialog's message. Its finally block
 * clears the picker, deletes the folder and turns pro off, whether or not the import succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.StandIn;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Each import button of the import/export page runs its own importer on a file picked on the
    /// device, made here in that app's export format, and saves what it reads.
    /// </summary>
    [Collection("Core")]
    public class PagesImportTests : DevicePageTests
    {
        public PagesImportTests(CoreFixture fixture)
            : base(fixture)
        {
        }

        public static IEnumerable<object[]> Files()
        {
            // Rows from the four sources are joined into one theory, so every row must give
            // button, fileName, content and title in that order.
            return ImportFiles.TextFiles().Concat(ImportFiles.XmlFiles()).Concat(ImportFiles.JsonFiles()).Concat(ImportFiles.ArchiveFiles());
        }

        [Theory]
        [MemberData(nameof(Files))]
        public async Task Each_import_button_runs_its_importer_on_the_picked_file(string button, string fileName, byte[] content, string title)
        {
            var message = await ImportWithButton(button, fileName, content);

            // The expected text is the localized count message with 1 filled in, so each file must
            // yield exactly one recipe.
            Assert.Equal(string.Format(AppResources.ImportFile_NUMBER_OF_RECIPES_recipes_imported, 1), message);
            Assert.Contains(RecipeCollection.Instance.List, r => r.Title == title);
        }

        [Fact]
        public async Task A_file_of_another_format_is_reported_as_unrecognised()
        {
            // A plain two-line text file is given to the button whose id name ends in
            // FileNamePaprika, and the test expects the support-line error rather than a count.
            var message = await ImportWithButton("button_ImportFile_FileNamePaprika", "Soup.txt", System.Text.Encoding.UTF8.GetBytes("Soup\n1 onion"));

            Assert.Equal(AppResources.ImportFile_If_you_continue_to_receive_this_error_please_email_our_support_line, message);
        }

        [Fact]
        public void The_page_shows_no_button_of_an_importer_left_out()
        {
            BottomBar(Resource.Id.miBottomNavigationSettings);
            Tap(Resource.Id.lytImportFile);

            // Every Resource.Id constant whose name has the import-button prefix is read as an int
            // and looked up on the top activity. Ids not in the layout give null and hidden
            // buttons fail IsShown, so both drop out of the count.
            var shown = typeof(Resource.Id).GetFields().Where(f => f.Name.StartsWith("button_ImportFile_FileName"))
                .Select(f => Device.TopActivity.FindViewById<Android.Widget.Button>((int)f.GetValue(null)))
                .Where(b => b != null && b.IsShown).ToList();
            // The page must show exactly 26 import buttons, so adding or hiding one means changing
            // this number.
            Assert.Equal(26, shown.Count);
            Assert.All(shown, b => Assert.False(string.IsNullOrEmpty(b.Text)));
        }

        /// <summary>
        /// Opens the import page from the settings tab, taps the button with the file in the
        /// device's picker, confirms the import and gives back the message the page ends with.
        /// </summary>
        private static async Task<string> ImportWithButton(string button, string fileName, byte[] content)
        {
            // A GUID in "N" form (32 hex digits, no hyphens) gives each call its own folder, so
            // files from different rows never collide.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // The picker path is set before the button is tapped, because the tap makes the page
            // ask the picker for a document.
            Device.PickedDocument = Path.Combine(folder, fileName);
            File.WriteAllBytes(Device.PickedDocument, content);
            SetPro(true);
            try
            {
                BottomBar(Resource.Id.miBottomNavigationSettings);
                Tap(Resource.Id.lytImportFile);
                // The button name from the row is resolved by reflection. An unknown name makes
                // GetField return null, so the row fails with an exception instead of tapping the
                // wrong button.
                Tap((int)typeof(Resource.Id).GetField(button).GetValue(null));
                WaitFor(() => Device.TopWindow is AlertDialog);
                // If the first dialog is the import confirmation, pressing positive starts the
                // import, and the test then waits for the next dialog with the same title, which
                // carries the result. A dialog with any other title, such as an error, is returned
                // as it stands.
                if (((AlertDialog)Device.TopWindow).Title == AppResources.ImportFile_Import_recipes)
                {
                    PressPositive();
                    WaitFor(() => Device.TopWindow is AlertDialog && ((AlertDialog)Device.TopWindow).Title == AppResources.ImportFile_Import_recipes);
                }

                return ((AlertDialog)Device.TopWindow).Message;
            }
            finally
            {
                Device.PickedDocument = null;
                Directory.Delete(folder, true);
                SetPro(false);
            }
        }
    }
}
