/*
 * Checks the app's start as the shared Core fixture did it: the first-run data, a restart on the
 * same folder, settings read back after a restart, the store's purchase answer, and the start
 * command run as a separate process. All tests share one app and one database through the fixture,
 * so recipe counts are compared before and after a step rather than against fixed numbers.
 * RunStartCommand finds the solution folder, writes the actions to a temp script, runs the host
 * with dotnet and splits its output into one screen for the start and one for each action.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The app's start on the device (CoreFixture starts it): its settings, the database and the
    /// purchase answer.
    /// </summary>
    [Collection("Core")]
    public class AppStartTests
    {
        private readonly CoreFixture fixture;

        /// <summary>
        /// xUnit passes the one CoreFixture of the "Core" collection; StartApp on it restarts the
        /// app on the same device folder.
        /// </summary>
        public AppStartTests(CoreFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void The_first_start_creates_the_default_data_and_a_second_start_on_the_same_folder_is_not_a_first_run()
        {
            // WasFirstRun was captured when the fixture first started the app, before any test
            // ran, so it stays true in whatever order the tests run.
            Assert.True(fixture.WasFirstRun);
            var sampleTitles = RecipeInitialData.SampleRecipes().Select(r => r.Title).ToList();
            // Other tests add recipes to the same database, so this checks that each sample title
            // is present, not that the list equals the samples.
            Assert.All(sampleTitles, title => Assert.Contains(new RecipeRepository().GetAllExceptDeleted(), r => r.Title == title));
            Assert.Equal(typeof(App).Assembly.GetName().Version, AppSettings.AppVersion);
            // Count taken before the restart; if a second start added the sample recipes again,
            // the count after it would differ.
            var recipeCount = new RecipeRepository().GetAllExceptDeleted().Count;

            // StartApp returns the app's IsFirstRun, which must be false on a folder that already
            // holds the data.
            Assert.False(fixture.StartApp());

            // After a restart with no new version, the previous version recorded equals the
            // current one.
            Assert.Equal(App.Current.AppCore.AppVersion, App.Current.AppCore.PreviousAppVersion);
            Assert.Equal(recipeCount, new RecipeRepository().GetAllExceptDeleted().Count);
        }

        [Fact]
        public void Settings_keep_their_kind_in_the_shared_preferences_across_starts()
        {
            // Values are written through one AppSettingsUtils and read through a new one over the
            // same App, so they must come from the stored preferences and not from the object.
            var settings = new AppSettingsUtils(App.Current);
            var when = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            // 0.1 + 0.2 is 0.30000000000000004 as a double, not 0.3, so exact equality on read
            // shows the double comes back bit for bit.
            settings.SetAppSetting("TestDouble", 0.1 + 0.2);
            // 0 and 255 are the two ends of the byte range.
            settings.SetAppSetting("TestBytes", new byte[] { 0, 1, 255 });
            settings.SetEnumAppSetting("TestScheme", ColourScheme.Dark);
            // A UTC time, so the read can check that the kind comes back as well as the instant.
            settings.SetDateTimeRoundTripAppSetting("TestWhen", when);

            var again = new AppSettingsUtils(App.Current);
            Assert.Equal(0.1 + 0.2, again.GetAppSetting("TestDouble", 0.0));
            Assert.Equal(new byte[] { 0, 1, 255 }, again.GetAppSetting<byte[]>("TestBytes", null));
            Assert.Equal(ColourScheme.Dark, again.GetEnumAppSetting("TestScheme", ColourScheme.Light));
            // DateTime equality compares ticks and ignores Kind, so the kind needs this assertion
            // of its own.
            Assert.Equal(DateTimeKind.Utc, again.GetDateTimeRoundTripAppSetting("TestWhen", DateTime.MinValue).Kind);
            Assert.Equal(when, again.GetDateTimeRoundTripAppSetting("TestWhen", DateTime.MinValue));
            // A name that was never written gives back the default passed in.
            Assert.Equal("fallback", again.GetAppSetting("TestMissing", "fallback"));
        }

        [Fact]
        public async Task The_store_answers_unpaid_so_the_upgrade_stays_offered_until_a_purchase()
        {
            // Counts raises of the licence-changed event.
            int changes = 0;
            Action changed = () => changes++;
            DataModel.Licensing.Instance.OnIsProUpgradeLicenseActiveChangedEvent += changed;
            try
            {
                // BillingClient.Purchase returns IsPurchased, and nothing is recorded yet, so the
                // prompt ends unpaid: not pro, the upgrade button still shown and no change event.
                await DataModel.Licensing.Instance.PromptToUpgrade(null);
                Assert.False(LicensingCore.IsPro);
                Assert.True(DataModel.Licensing.Instance.ShowUpgradeButton);
                Assert.Equal(0, changes);

                // Adds the product to BillingClient's purchased set for this process, so the next
                // prompt finds it owned.
                Purchases.BillingClient.GrantPurchaseForTest("garnolio_pro_upgrade", true);
                await DataModel.Licensing.Instance.PromptToUpgrade(null);
                Assert.True(LicensingCore.IsPro);
                Assert.False(DataModel.Licensing.Instance.ShowUpgradeButton);
                // Exactly one change event for the switch from free to pro.
                Assert.Equal(1, changes);
            }
            finally
            {
                // Runs even when an assert failed: it drops the purchase and prompts again so the
                // shared licence is free for later tests, then removes the handler.
                Purchases.BillingClient.GrantPurchaseForTest("garnolio_pro_upgrade", false);
                await DataModel.Licensing.Instance.PromptToUpgrade(null);
                DataModel.Licensing.Instance.OnIsProUpgradeLicenseActiveChangedEvent -= changed;
            }
            // Checks that the reset in the finally block took effect.
            Assert.False(LicensingCore.IsPro);
        }

        [Fact]
        public void The_start_command_runs_a_script_from_the_splash_through_the_first_run_to_the_home_page_and_into_a_recipe_list()
        {
            // The start command gets a subfolder of its own, so it starts on no data; the
            // onboarding on its first screen depends on that.
            var folder = Path.Combine(fixture.DeviceFolder, "start-command");
            // Four taps on btnNext go through the onboarding pages, then a tap on row 0 of the
            // recipe group grid; the host prints one screen at the start and one after each
            // action.
            var screens = RunStartCommand(folder, "tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext", "row GridViewRecipeGroup 0");

            // One screen for the start plus one for each of the five actions makes six.
            Assert.Equal(6, screens.Length);
            Assert.Contains("page: OnboardingPage", screens[0]);
            var samples = RecipeInitialData.SampleRecipes();
            Assert.Contains("page: HomePage", screens[4]);
            // Row 0 of the home page is the group without courses, shown as its title, " | " and
            // its recipe count, which equals the number of sample recipes.
            Assert.Contains("row 0: " + Localization.Core.AppResources.RecipeList_No_courses + " | " + samples.Count, screens[4]);
            Assert.Contains("page: RecipeListPage", screens[5]);
            // On the list screen each sample title follows ": " and ends its line.
            Assert.All(samples, recipe => Assert.Contains(": " + recipe.Title + "\n", screens[5]));
        }

        [Fact]
        public void A_second_start_on_the_same_data_folder_shows_the_home_page_without_the_first_run_onboarding()
        {
            var folder = Path.Combine(fixture.DeviceFolder, "second-start");
            Assert.Contains("page: OnboardingPage", RunStartCommand(folder)[0]);

            // The same folder again: the first run's data is there, so this start goes to the home
            // page.
            var again = RunStartCommand(folder)[0];

            Assert.Contains("page: HomePage", again);
            Assert.DoesNotContain("OnboardingPage", again);
        }

        /// <summary>
        /// The README's start command (the solution's build made it) on the data folder with the
        /// script's actions; the screens it printed, one per action after the start.
        /// </summary>
        internal static string[] RunStartCommand(string dataFolder, params string[] actions)
        {
            // Walks up from the test binaries' folder to the one that holds GarnoLio.sln, because
            // the project path passed to dotnet run is relative to it.
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "GarnoLio.sln")))
            {
                root = Path.GetDirectoryName(root);
            }
            // A unique temp file holds the actions, one per line; the finally block deletes it
            // even when the run fails.
            var script = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(script, actions);
            try
            {
                // Standard output is redirected so the screens can be read, and redirection needs
                // UseShellExecute set to false.
                var start = new ProcessStartInfo("dotnet") { WorkingDirectory = root, RedirectStandardOutput = true, UseShellExecute = false };
                // ArgumentList passes each argument as one, so a folder path with spaces stays
                // whole; --no-build runs the host as the build left it, and the arguments after
                // "--" go to the host.
                foreach (var argument in new[] { "run", "--no-build", "--project", "stubs/AndroidHost", "--", "--data", dataFolder, script })
                {
                    start.ArgumentList.Add(argument);
                }
                using (var process = Process.Start(start))
                {
                    // Reading all output before waiting keeps the child from blocking on a full
                    // pipe; the wait then allows 120000 ms, two minutes.
                    var output = process.StandardOutput.ReadToEnd();
                    Assert.True(process.WaitForExit(120000));
                    // On a non-zero exit code the host's output becomes the failure message.
                    Assert.True(process.ExitCode == 0, output);
                    // Screens are split at a line that starts with "== ", and TrimStart removes
                    // leading '=' and spaces: output "== A\n== B" splits into "== A" and "B", and
                    // the first becomes "A".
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
