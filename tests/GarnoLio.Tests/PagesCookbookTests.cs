/*
 * Exercises the cookbook, settings, account, Alexa, import-export, help and onboarding pages on
 * the test device, moving only through taps, menu items, rows and back presses. Results are read
 * back from the pages, from the shared collections and AppSettings, and from files the app writes
 * to the public downloads folder. Tests that change shared state undo it: the highlight switch is
 * tapped twice, the account is signed out and the paid flag cleared in finally, and the picked
 * document is cleared. Only the account test starts the web service, inside a using block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using GarnoLio.Core;
using Localization.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Sync;
using GarnoLio.Pages;
using GarnoLioService;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The cookbook, settings, account, Alexa, import/export and help pages, reached on the device
    /// from the app's start as a user reaches them.
    /// </summary>
    [Collection("Core")]
    public class PagesCookbookTests : DevicePageTests
    {
        public PagesCookbookTests(CoreFixture fixture)
            : base(fixture)
        {
        }

        [Fact]
        public void A_cookbook_is_created_with_a_chapter_and_recipes_and_saved_as_a_PDF()
        {
            BottomBar(Resource.Id.miBottomNavigationCookbooks);
            var cookbooksPage = Assert.IsType<CookbookPage>(Device.TopActivity);
            var cookbookCount = cookbooksPage.Cookbooks.Count;
            // With no cookbooks the page shows its empty-state button; otherwise it shows the
            // new-cookbook button.
            Tap(cookbookCount == 0 ? Resource.Id.btnCreateNew : Resource.Id.btnNewCookbook);
            WaitFor(() => Device.TopActivity is CookbookEditPage);
            Type(Resource.Id.edtName, "Sunday dinners");

            Tap(Resource.Id.btnRecipes);
            // Adding a chapter opens a dialog whose title field names the chapter.
            Tap(Resource.Id.btnAddChapter);
            ((TextView)Device.TopWindow.FindViewById(Resource.Id.txtTitle)).Text = "Mains";
            PressPositive();
            Tap(Resource.Id.btnAddRecipes);
            // Select all puts every stored recipe into the cookbook, which the count check below
            // relies on.
            Tap(Resource.Id.btnSelectAll);
            Tap(Resource.Id.btnAddSelectedRecipes);
            Assert.IsType<CookbookRecipesPage>(Device.TopActivity);
            Back();

            var editPage = Assert.IsType<CookbookEditPage>(Device.TopActivity);
            // Every recipe was added, so the cookbook's recipe count equals the size of the
            // collection.
            Assert.Equal(RecipeCollection.Instance.List.Count, editPage.EditingCookbook.RecipeCount);
            Assert.Contains(editPage.EditingCookbook.CookbookItems, i => i.ItemType == CookbookItemType.Chapter && i.Title == "Mains");
            Menu(Resource.Id.menuItem_save);
            // Waits until the save has finished and the list page shows one more cookbook than
            // before.
            WaitFor(() => Device.TopActivity is CookbookPage && ((CookbookPage)Device.TopActivity).Cookbooks.Count == cookbookCount + 1);

            var saved = CookbookCollection.Instance.List.Single(c => c.Name == "Sunday dinners");
            // Opens the saved cookbook by its index in the collection, which the grid rows are
            // expected to follow.
            Row(Resource.Id.GridView, CookbookCollection.Instance.List.IndexOf(saved));
            Tap(Resource.Id.btnSavePdf);
            // The PDF is named after the cookbook and written to the public downloads folder. The
            // app's toast carries its full path.
            var file = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path, "Sunday dinners.pdf");
            WaitFor(() => Device.Toasts.Contains(file));
            // Latin1 maps each byte to exactly one character, so the binary PDF can be searched as
            // text. The test expects the chapter and recipe titles to appear in it as
            // parenthesised strings.
            var pdf = Encoding.Latin1.GetString(File.ReadAllBytes(file));
            Assert.Contains("(Mains)", pdf);
            Assert.All(saved.Recipes, r => Assert.Contains("(" + r.Title + ")", pdf));
        }

        [Fact]
        public async Task Registering_on_the_account_page_signs_in_and_syncs_then_the_password_is_changed_and_used_to_sign_in_again()
        {
            // The service runs only for this test and stops when the using block disposes it.
            using (var server = StartService(new ServiceOptions { BatchSize = 50 }))
            {
                BottomBar(Resource.Id.miBottomNavigationSettings);
                Tap(Resource.Id.lytSyncSettings);
                Assert.IsType<SyncSettingsPage>(Device.TopActivity);

                // The free version offers the upgrade instead of the account page.
                Tap(Resource.Id.btnRegister);
                // In the free version, the tap opens a window (the upgrade offer) and the page
                // stays where it is.
                WaitFor(() => Device.TopWindow != null);
                Assert.IsType<SyncSettingsPage>(Device.TopActivity);
                // Dismisses the offer.
                Back();

                SetPro(true);
                try
                {
                    Tap(Resource.Id.btnRegister);
                    WaitFor(() => Device.TopActivity is AccountDetailsPage);
                    Type(Resource.Id.edtEmail, "pages@example.com");
                    Type(Resource.Id.edtPassword, "secret1");
                    // A confirmation that differs from the password must show an error and leave
                    // the user signed out.
                    Type(Resource.Id.edtConfirmPassword, "other");
                    Tap(Resource.Id.btnDone);
                    WaitFor(() => Text(Resource.Id.txvErrors).Length > 0);
                    Assert.False(AccountDetails.Instance.IsSignedIn);

                    Type(Resource.Id.edtConfirmPassword, "secret1");
                    Tap(Resource.Id.btnDone);
                    WaitFor(() => Device.TopActivity is SyncSettingsPage);
                    Assert.Equal("pages@example.com", Text(Resource.Id.tvwEmail));
                    // Sync is treated as finished when no status message is shown and no recipe is
                    // left dirty.
                    WaitFor(() => SyncManager.Instance.SyncStatusMessage == null && !new RecipeRepository().GetAllDirty().Any());

                    Tap(Resource.Id.btnChangePassword);
                    WaitFor(() => Device.TopActivity is AccountDetailsPage);
                    // The current password goes into the password field, and the new one is
                    // entered twice.
                    Type(Resource.Id.edtPassword, "secret1");
                    Type(Resource.Id.edtNewPassword, "secret2");
                    Type(Resource.Id.edtConfirmPassword, "secret2");
                    Tap(Resource.Id.btnDone);
                    WaitFor(() => Device.TopActivity is SyncSettingsPage);

                    // Signing in again with the new password proves that the change reached the
                    // service.
                    Tap(Resource.Id.btnSignOut);
                    WaitFor(() => !AccountDetails.Instance.IsSignedIn);
                    Tap(Resource.Id.btnSignIn);
                    WaitFor(() => Device.TopActivity is AccountDetailsPage);
                    Type(Resource.Id.edtEmail, "pages@example.com");
                    Type(Resource.Id.edtPassword, "secret2");
                    Tap(Resource.Id.btnDone);
                    WaitFor(() => Device.TopActivity is SyncSettingsPage);
                    Assert.True(AccountDetails.Instance.IsSignedIn);
                }
                finally
                {
                    // This runs even when a step fails, so later tests in the collection start
                    // signed out and unpaid.
                    AccountDetails.Instance.SignOut();
                    SetPro(false);
                }
            }
        }

        [Fact]
        public void Connecting_to_Alexa_offers_the_upgrade_in_the_free_version_and_opens_no_skill_page()
        {
            BottomBar(Resource.Id.miBottomNavigationSettings);
            Tap(Resource.Id.lytAmazonAlexaSettings);
            Assert.IsType<AlexaSettingsPage>(Device.TopActivity);
            // Counts the intents sent outside the app before the tap. An unchanged count
            // afterwards means no skill page was opened.
            var externalIntents = Device.ExternalIntents.Count;

            Tap(Resource.Id.btnConnectToAlexa);
            WaitFor(() => Device.TopWindow != null);

            // The upgrade window is recognised by its subscribe button.
            Assert.NotNull(Device.TopWindow.FindViewById(Resource.Id.Licensing_btnSubscribe));
            Assert.Equal(externalIntents, Device.ExternalIntents.Count);
        }

        [Fact]
        public void The_recipes_are_exported_from_the_import_export_page_to_a_zip_in_the_downloads()
        {
            BottomBar(Resource.Id.miBottomNavigationSettings);
            Tap(Resource.Id.lytImportFile);
            Assert.IsType<ImportExportFilePage>(Device.TopActivity);

            // The test reads the zip while this dialog is still open, so the export is expected to
            // be written by then.
            Tap(Resource.Id.button_ExportFile);
            WaitFor(() => Device.TopWindow is AlertDialog);
            Assert.Equal(AppResources.ExportFile_Export_recipes, ((AlertDialog)Device.TopWindow).Title);

            var downloads = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path;
            // Takes the newest matching zip by write time, since earlier runs may have left
            // others. Last throws if there is none.
            var file = new DirectoryInfo(downloads).GetFiles("GarnoLio_*.zip").OrderBy(f => f.LastWriteTimeUtc).Last().FullName;
            using (var zip = System.IO.Compression.ZipFile.OpenRead(file))
            {
                var html = new StreamReader(zip.GetEntry("recipes.html").Open()).ReadToEnd();
                // Titles are HTML-encoded in the export, so each one is encoded before searching.
                Assert.All(RecipeCollection.Instance.List, r => Assert.Contains(WebUtility.HtmlEncode(r.Title), html));
            }
            // Closes the export dialog.
            PressPositive();
        }

        [Fact]
        public void A_help_topic_opens_from_the_help_page_with_its_text()
        {
            BottomBar(Resource.Id.miBottomNavigationSettings);
            Tap(Resource.Id.lytHelp);
            var helpPage = Assert.IsType<HelpPage>(Device.TopActivity);
            // The first entry of type Item is used; entries of other types are skipped.
            var topic = helpPage.HelpItems.First(i => i.HelpItemType == HelpItemType.Item);

            // Opens the topic by tapping the row at the same index.
            Row(Resource.Id.gridview, helpPage.HelpItems.IndexOf(topic));

            Assert.IsType<HelpItemPage>(Device.TopActivity);
            Assert.Equal(topic.Title, Text(Resource.Id.tv_title));
            Assert.Equal(topic.Description, Text(Resource.Id.tv_description));
        }

        [Fact]
        public void The_recipe_settings_switch_the_quantity_highlight_and_the_about_page_shows_the_version()
        {
            BottomBar(Resource.Id.miBottomNavigationSettings);
            Tap(Resource.Id.lytCoursesAndCategoriesSettings);
            Assert.IsType<RecipeSettingsPage>(Device.TopActivity);
            // The switch flips the stored setting, and the second tap below puts it back.
            var highlight = AppSettings.HighlightRecipeIngredientQuantities;
            Tap(Resource.Id.swHighlightQuantities);
            Assert.Equal(!highlight, AppSettings.HighlightRecipeIngredientQuantities);
            // The courses list shows one row for each course in the collection.
            Assert.Equal(CourseCollection.Instance.List.Count, Device.TopActivity.FindViewById<ListView>(Resource.Id.lvwCourses).Adapter.Count);
            Tap(Resource.Id.swHighlightQuantities);
            Back();

            Tap(Resource.Id.lytAbout);
            Assert.IsType<AboutSettingsPage>(Device.TopActivity);
            // The about page shows the app version in its ToString form.
            Assert.Equal(App.Current.AppCore.AppVersion.ToString(), Text(Resource.Id.txvVersion));
        }

        [Fact]
        public void A_cover_layout_is_chosen_and_the_cookbook_previewed()
        {
            BottomBar(Resource.Id.miBottomNavigationCookbooks);
            Tap(((CookbookPage)Device.TopActivity).Cookbooks.Count == 0 ? Resource.Id.btnCreateNew : Resource.Id.btnNewCookbook);
            WaitFor(() => Device.TopActivity is CookbookEditPage);

            Tap(Resource.Id.btnCoverPageLayout);
            Assert.IsType<CookbookSelectCoverPageLayoutPage>(Device.TopActivity);
            // The row to tap is the Middle layout's index in the list of cover layouts. Choosing
            // it returns to the edit page.
            Row(Resource.Id.cookbookCoverPageLayoutGridView, CookbookCoverPageLayoutItem.AllItems.FindIndex(i => i.Value == CookbookCoverPageLayout.Middle));
            var editPage = Assert.IsType<CookbookEditPage>(Device.TopActivity);
            Assert.Equal(CookbookCoverPageLayout.Middle, editPage.EditingCookbook.CoverPageLayout);

            // The user's own photo, chosen from the gallery, becomes the cover.
            Device.PickedDocument = Path.Combine(Device.Folder("files"), "cover.png");
            using (var file = File.Create(Device.PickedDocument))
            {
                Android.Graphics.Bitmap.CreateBitmap(400, 300, Android.Graphics.Bitmap.Config.Argb8888).Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, file);
            }
            try
            {
                // Opens the cover photo options and the add-photo menu, then picks the gallery
                // entry.
                Tap(Resource.Id.btnCoverPagePhoto);
                Tap(Resource.Id.btnAddPhoto);
                ((MenuWindow)Device.TopWindow).Pick(1);
                WaitFor(() => Device.TopActivity is CookbookEditPage);
            }
            finally
            {
                // Cleared even on failure, so no later document pick returns this file.
                Device.PickedDocument = null;
            }
            Assert.NotNull(editPage.EditingCookbook.CoverPagePhoto);
            // The chosen photo replaces the default cover.
            Assert.NotEqual(Cookbook.DefaultCoverPagePhoto, editPage.EditingCookbook.CoverPagePhoto);

            Tap(Resource.Id.btnPreview);
            var previewPage = Assert.IsType<CookbookPreviewPage>(Device.TopActivity);
            // Waiting for at least one page shows that the preview has finished rendering.
            WaitFor(() => previewPage.PageCount > 0);
            Assert.Equal(CookbookCoverPageLayout.Middle, previewPage.EditingCookbook.CoverPageLayout);
        }

        [Fact]
        public void A_recipe_goes_from_its_page_into_a_new_cookbook_and_a_second_into_that_cookbook()
        {
            // The collection must hold at least two recipes.
            var recipes = RecipeCollection.Instance.List.Take(2).ToList();
            RecipeViewPage.ViewRecipe(Device.TopActivity, recipes[0].Id);
            WaitFor(() => Device.TopActivity is RecipeViewPage);
            Tap(Resource.Id.BtnOverflow);
            ((MenuWindow)Device.TopWindow).Pick(Resource.Id.AddToCookbook);
            WaitFor(() => Device.TopWindow is AlertDialog);
            ((AlertDialog)Device.TopWindow).GetButton((int)DialogButtonType.Neutral).PerformClick();
            WaitFor(() => Device.TopActivity is CookbookEditPage);

            var editPage = (CookbookEditPage)Device.TopActivity;
            Assert.Equal(new[] { recipes[0].Id }, editPage.EditingCookbook.Recipes.Select(r => r.Id));
            Type(Resource.Id.edtName, "From the recipe page");
            Menu(Resource.Id.menuItem_save);
            WaitFor(() => CookbookCollection.Instance.List.Any(c => c.Name == "From the recipe page"));
            var cookbook = CookbookCollection.Instance.List.Single(c => c.Name == "From the recipe page");

            RecipeViewPage.ViewRecipe(Device.TopActivity, recipes[1].Id);
            WaitFor(() => Device.TopActivity is RecipeViewPage);
            Tap(Resource.Id.BtnOverflow);
            ((MenuWindow)Device.TopWindow).Pick(Resource.Id.AddToCookbook);
            WaitFor(() => Device.TopWindow is AlertDialog);
            ((Spinner)Device.TopWindow.FindViewById(Resource.Id.cboItems)).SetSelection(CookbookCollection.Instance.List.IndexOf(cookbook) + 1);
            PressPositive();
            // Waits until the stored cookbook holds both recipes.
            WaitFor(() => CookbookCollection.Instance.GetById(cookbook.Id).RecipeCount == 2);
        }

        [Fact]
        public void Onboarding_pages_through_its_introduction_and_returns_home()
        {
            // Opens onboarding directly on top of the current page.
            GarnoLio.Common.NavigationHelper.NavigateWithNoTransition(Device.TopActivity, typeof(OnboardingPage));
            WaitFor(() => Device.TopActivity is OnboardingPage);
            Assert.Equal(AppResources.Onboarding_Welcome_to_GarnoLio, Text(Resource.Id.txvTitle));

            // Taps Next until the button shows the start text, which marks the last introduction
            // page.
            while (Text(Resource.Id.btnNext) != AppResources.Onboarding_Lets_get_started)
            {
                Tap(Resource.Id.btnNext);
            }
            Assert.Equal(AppResources.Onboarding_Available_on_all_your_devices, Text(Resource.Id.txvTitle));
            // Next on the last page leaves onboarding for the home page.
            Tap(Resource.Id.btnNext);

            Assert.IsType<HomePage>(Device.TopActivity);
        }
    }
}
