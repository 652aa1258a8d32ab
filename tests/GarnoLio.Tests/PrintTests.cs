using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Printing a recipe on the device (the README's start command), from the print button of its
    /// view page through the print options dialog to the PDF of the print manager.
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
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "GarnoLio.sln")))
            {
                root = Path.GetDirectoryName(root);
            }
            var script = folder + ".txt";
            Directory.CreateDirectory(fixture.DeviceFolder);
            File.WriteAllLines(script, new[] { "tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext", "tap item_search", "type txtSearch " + title, "tap btnSearch", "row lsvRecipes 0", "tap BtnPrint", "button positive" });
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = root, RedirectStandardOutput = true, UseShellExecute = false };
            foreach (var argument in new[] { "run", "--no-build", "--project", "stubs/AndroidHost", "--", "--data", folder, script })
            {
                start.ArgumentList.Add(argument);
            }

            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                bool ended = process.WaitForExit(60000);
                if (!ended)
                {
                    process.Kill(true);
                }

                Assert.True(ended, "the print hangs");
                Assert.True(process.ExitCode == 0, output.Result);
                Assert.Contains("page: RecipePrintPage", output.Result.Substring(output.Result.LastIndexOf("== button positive")));
            }
            var pdf = File.ReadAllText(Path.Combine(folder, "print", title + ".pdf"));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains(title, pdf);
        }
    }
}
