/*
 * Fixes the English text of the generated resource strings, the tag parsing and HTML output of
 * AttributedString, and how LocalizationCore maps the current UI culture to one of the app's
 * languages. These tests touch no device or recipe state. The one test that changes the UI culture
 * restores it in finally.
 */
using System;
using System.Globalization;
using GarnoLio.Core.Interface.DataModel;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void AppResources_GivesTheEnglishTextOfItsComment()
        {
            Assert.Equal("Creating preview", AppResources.Cookbook_Creating_preview);
            // The value is several lines joined with newline characters, and the curly quotes are
            // part of the stored text.
            Assert.Equal("Select “Preview” to see what the cookbook will look like.\n"
                + "Select “Edit cookbook” to see all the options you can control when creating are printable cookbook.\n"
                + "Select “Print” or “Save as file” to create a printable cookbook using the current settings.",
                AppResources.Cookbook_No_cookbook_description);
        }

        [Fact]
        public void AppResources_KeyThePiecesLacked_GivesItsValueAndTakesItsFormatArgument()
        {
            Assert.Equal("Cookbooks", AppResources.App_Cookbooks_abbreviated);
            // The resource holds a format item for the count, so formatting it with 3 inside the
            // added parentheses gives the expected text.
            Assert.Equal("(3 selected)", string.Format("(" + AppResources.AddToShoppingList_NUMBEROFITEMS_selected + ")", 3));
            Assert.Equal("No directions selected", string.Format(AppResources.RecipeScan_No_RECIPE_PROPERTY_selected, "directions"));
        }

        [Fact]
        public void AppResources_NamesTheAppGarnoLioAndGivesNoKeyNameRunTogether()
        {
            Assert.Equal("GarnoLio", AppResources.App_Name);
            Assert.Equal("Sharing not available in free version", AppResources.Licensing_SharingNotAvailableInFreeVersion);
            Assert.Equal("2 recipes exported to /Download/recipes.zip", string.Format(AppResources.ExportFile_Recipes_exported_to, 2, "/Download/recipes.zip"));
            // Reads the invariant resource set, creating it if needed and falling back to parent
            // cultures, so every key in the neutral resources is visited.
            var resources = AppResources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true);
            foreach (System.Collections.DictionaryEntry entry in resources)
            {
                var value = (string)entry.Value;
                // A value fails if it has no space, has a lowercase letter directly followed by an
                // uppercase one, and its key ends in an underscore plus that value. For example, a
                // key X_FooBar holding FooBar would fail. The key is used as the failure message.
                // Every value must be a string, or the cast throws.
                Assert.False(!value.Contains(' ') && System.Text.RegularExpressions.Regex.IsMatch(value, "[a-z][A-Z]") && ((string)entry.Key).EndsWith("_" + value), (string)entry.Key);
            }
        }

        [Fact]
        public void AttributedString_ReadsItsTagsAndWritesThemAsHtml()
        {
            // The bold and italic tags are markup, while the ampersands and the URL are plain
            // text.
            var line = new AttributedString("2 <b>cups</b> flour <i>& salt</i>, see https://recipes.example/a?b=1&c=2");

            // Removing the tags leaves the ampersands unescaped.
            Assert.Equal("2 cups flour & salt, see https://recipes.example/a?b=1&c=2", line.UnformattedValue);
            // The HTML output escapes every ampersand, including those inside the link, and turns
            // the URL into an anchor whose target and text are the same escaped URL.
            Assert.Equal("2 <b>cups</b> flour <i>&amp; salt</i>, see <a href=\"https://recipes.example/a?b=1&amp;c=2\">https://recipes.example/a?b=1&amp;c=2</a>",
                line.HtmlFormattedValue);
            // Formatting back reproduces the input exactly.
            Assert.Equal("2 <b>cups</b> flour <i>& salt</i>, see https://recipes.example/a?b=1&c=2", line.ToFormattedValue());
        }

        [Fact]
        public void AttributedString_TagLeftOpenRunsToTheEndAndOtherTagsArePlainText()
        {
            // The uppercase bold tag still opens bold, and with no closing tag it covers every
            // item to the end. The underline tags are not treated as markup.
            var line = new AttributedString("<B>Note: a <u>b</u> c");

            Assert.All(line.Items, i => Assert.True(i.IsBold));
            Assert.Equal("Note: a <u>b</u> c", line.UnformattedValue);
            // Unknown tags are kept as literal text and escaped in HTML, and the open bold tag
            // gets its closing tag added.
            Assert.Equal("<b>Note: a &lt;u&gt;b&lt;/u&gt; c</b>", line.HtmlFormattedValue);
        }

        [Fact]
        public void LocalizationCore_TakesTheLanguageOfTheUICultureUnlessItIsNotOneOfTheApps()
        {
            var uiCulture = CultureInfo.CurrentUICulture;
            try
            {
                // A regional culture maps to its bare language code.
                CultureInfo.CurrentUICulture = new CultureInfo("de-AT");
                Assert.Equal("de", LocalizationCore.Instance.LanguageCode);
                Assert.True(LocalizationCore.Instance.IsEuropeanLanguage);
                Assert.False(LocalizationCore.Instance.IsEnglishLanguage);

                CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
                // Traditional Chinese chosen by region is reported with a script code instead of
                // the region.
                Assert.Equal("zh-Hant", LocalizationCore.Instance.LanguageCode);

                CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
                // A culture outside the app's languages falls back to the first language, which
                // the next assertion shows is English.
                Assert.Same(LocalizationCore.Instance.Languages[0], LocalizationCore.Instance.Language);
                Assert.True(LocalizationCore.Instance.IsEnglishLanguage);
            }
            finally
            {
                CultureInfo.CurrentUICulture = uiCulture;
            }
        }
    }
}
