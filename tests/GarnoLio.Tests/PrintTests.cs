/*
 * Runs the app's Android host stub as a child process on a scripted tap sequence that prints a
 * sample recipe twice, cancelling the first time, then checks the pages the host echoes and the
 * PDF it leaves in the data folder. A second test renders printing HTML directly, flipping the
 * static AppSettings print flags between two renders and restoring them in a finally block. Both
 * tests share the Core collection fixture, whose DeviceFolder holds the host's data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using GarnoLio.Core.DataModel;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Printing a recipe on the device (the README's start command), from the print button of its
    /// view page through the print options dialog to the PDF of the print manager, back on the view
    /// page; and the print options the printed page follows.
    /// </summary>
    [Collection("Core")]
    public class PrintTests
    {
        private readonly CoreFixture fixture;

        public PrintTests(CoreFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void A_recipe_printed_from_its_view_page_becomes_a_pdf_without_hanging()
        {
            var folder = Path.Combine(fixture.DeviceFolder, "print-command");
            var title = Localization.Core.AppResources.SampleRecipe1_Title;
            // Climbs from the test binaries' folder until a directory holding GarnoLio.sln is
            // found, so the relative project path stubs/AndroidHost resolves when dotnet runs
            // there.
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "GarnoLio.sln")))
            {
                root = Path.GetDirectoryName(root);
            }
            var script = folder + ".txt";
            Directory.CreateDirectory(fixture.DeviceFolder);
            // Each entry is one line of the script; the first BtnPrint is undone with back and the
            // second confirmed with button positive, and the two checks below look for exactly
            // those step echoes.
            File.WriteAllLines(script, new[] { "tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext", "tap item_search", "type txtSearch " + title, "tap btnSearch", "row lsvRecipes 0", "tap BtnPrint", "back", "tap BtnPrint", "button positive" });
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = root, RedirectStandardOutput = true, UseShellExecute = false };
            // Each item goes in as its own argument; --no-build needs the host already built, and
            // everything after -- goes to the host rather than to dotnet run.
            foreach (var argument in new[] { "run", "--no-build", "--project", "stubs/AndroidHost", "--", "--data", folder, script })
            {
                start.ArgumentList.Add(argument);
            }

            using (var process = Process.Start(start))
            {
                // Output is drained asynchronously before waiting, so a full stdout pipe cannot
                // stall the child and turn into a false timeout.
                var output = process.StandardOutput.ReadToEndAsync();
                bool ended = process.WaitForExit(60000);
                if (!ended)
                {
                    process.Kill(true);
                }

                Assert.True(ended, "the print hangs");
                Assert.True(process.ExitCode == 0, output.Result);
                // Cancelled, then printed: each time the print page closes on the recipe's view page.
                Assert.StartsWith("== back\npage: RecipeViewPage", output.Result.Substring(output.Result.LastIndexOf("== back")).Replace("\r", string.Empty));
                // As with the back step, the last echo of the step must be followed by the page
                // shown; carriage returns are stripped so the \n match holds on any platform, and
                // a missing echo makes LastIndexOf give -1 so Substring throws.
                Assert.StartsWith("== button positive\npage: RecipeViewPage", output.Result.Substring(output.Result.LastIndexOf("== button positive")).Replace("\r", string.Empty));
            }
            // The PDF is named after the recipe title under the data folder's print directory, and
            // is read as text so its header and title can be matched.
            var pdf = File.ReadAllText(Path.Combine(folder, "print", title + ".pdf"));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains(title, pdf);
        }

        [Fact]
        public async Task The_print_options_decide_whether_the_photo_the_notes_and_the_nutrition_print()
        {
            var recipe = new Recipe { Title = "Printed flapjacks", Notes = "Keeps a week.", NutCalories = 250, Photo = new byte[] { 0xFF, 0xD8, 0xFF } };
            RecipePrintPageLayoutItem.SelectedRecipePrintPageLayoutItem = RecipePrintPageLayoutItem.AllItems.Find(i => i.Value == RecipePrintPageLayout.FullPage);
            try
            {
                // Nutrition is not set in this pass, so the calories line checked below relies on
                // it already being on.
                AppSettings.RecipePrintIncludeNotes = false;
                AppSettings.RecipePrintIncludePhotos = false;
                var html = await RecipeFormat.GetHtmlDescriptionForPrinting(new List<Recipe> { recipe }, "1");
                Assert.DoesNotContain("Keeps a week.", html);
                Assert.DoesNotContain("<img", html);
                Assert.Contains(NutritionFormat.Instance.CaloriesFormattedValueWithLabelAndUnit(250), html);

                AppSettings.RecipePrintIncludeNotes = true;
                AppSettings.RecipePrintIncludePhotos = true;
                AppSettings.RecipePrintIncludeNutrition = false;
                html = await RecipeFormat.GetHtmlDescriptionForPrinting(new List<Recipe> { recipe }, "1");
                Assert.Contains("Keeps a week.", html);
                Assert.Contains("<img", html);
                Assert.DoesNotContain(AppResources.Recipe_Nutrition, html);
            }
            finally
            {
                // The three flags are shared static settings, so all are set back to true even
                // when an assertion fails.
                AppSettings.RecipePrintIncludeNotes = true;
                AppSettings.RecipePrintIncludePhotos = true;
                AppSettings.RecipePrintIncludeNutrition = true;
            }
        }
    }
}
