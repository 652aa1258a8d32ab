using System.IO;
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
            var first = AppStartTests.RunStartCommand(folder, "tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext",
                "tap miBottomNavigationSettings", "tap lytUpgradeSettings", "back", "tap lytLanguage", "row cboLanguages 2");
            Assert.Contains("#Licensing_panelAlexa", first[6]);
            Assert.Contains("page: LanguageSettingsPage", first[9]);

            var again = AppStartTests.RunStartCommand(folder, "tap miBottomNavigationSettings", "tap lytUpgradeSettings");

            Assert.DoesNotContain("#Licensing_txtAlexa", again[2]);
            Assert.DoesNotContain("#Licensing_panelAlexa", again[2]);
        }
    }
}
