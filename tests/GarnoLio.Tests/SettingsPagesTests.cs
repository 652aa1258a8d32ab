using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The settings pages on the device, started by the README's start command.
    /// </summary>
    [Collection("Core")]
    public class SettingsPagesTests
    {
        private readonly CoreFixture fixture;

        public SettingsPagesTests(CoreFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void A_language_chosen_on_the_language_settings_page_is_the_language_after_a_second_start()
        {
            var folder = Path.Combine(fixture.DeviceFolder, "language");
            // Alexa is offered in the upgrade dialog only while the language is English.
            var first = RunStartCommand(folder, "tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext",
                "tap miBottomNavigationSettings", "tap lytUpgradeSettings", "back", "tap lytLanguage", "row cboLanguages 2");
            Assert.Contains("#Licensing_panelAlexa", first[6]);
            Assert.Contains("page: LanguageSettingsPage", first[9]);

            var again = RunStartCommand(folder, "tap miBottomNavigationSettings", "tap lytUpgradeSettings");

            Assert.Contains("#Licensing_txtAlexa", again[2]);
            Assert.DoesNotContain("#Licensing_panelAlexa", again[2]);
        }

        /// <summary>
        /// The README's start command on the data folder with the script's actions; the screens it
        /// printed, one per action after the start.
        /// </summary>
        private static string[] RunStartCommand(string dataFolder, params string[] actions)
        {
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "GarnoLio.sln")))
            {
                root = Path.GetDirectoryName(root);
            }
            var script = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(script, actions);
            try
            {
                var start = new ProcessStartInfo("dotnet") { WorkingDirectory = root, RedirectStandardOutput = true, UseShellExecute = false };
                foreach (var argument in new[] { "run", "--no-build", "--project", "stubs/AndroidHost", "--", "--data", dataFolder, script })
                {
                    start.ArgumentList.Add(argument);
                }
                using (var process = Process.Start(start))
                {
                    var output = process.StandardOutput.ReadToEnd();
                    Assert.True(process.WaitForExit(120000));
                    Assert.True(process.ExitCode == 0, output);
                    return output.Split("\n== ").Select(screen => screen.TrimStart('=', ' ')).ToArray();
                }
            }
            finally
            {
                File.Delete(script);
            }
        }
    }
}
