/*
 * Drives the app's settings pages on the emulated device: taps, list rows, back presses and waits
 * come from the DevicePageTests base class. One test sets a colour theme and the dark scheme and
 * checks that settings and AppTheme follow them. Another connects Alexa for a Pro account against
 * a started service and switches a list's sync on. The others check what a signed-out free user
 * sees and that an unpaid upgrade leaves the app free. Settings, sign-in, Pro state, language and
 * lists are global to the app, so each test puts back what it changed in a finally block.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Support.Design.Widget;
using Android.Widget;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Sync;
using GarnoLio.Pages;
using GarnoLioService;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The appearance and Alexa settings pages, reached on the device from the app's start.
    /// </summary>
    [Collection("Core")]
    public class SettingsJobsTests : DevicePageTests
    {
        public SettingsJobsTests(CoreFixture fixture)
            : base(fixture)
        {
        }

        [Fact]
        public void A_colour_theme_and_the_dark_scheme_are_kept_and_the_pages_take_them()
        {
            // The stored theme and scheme are kept so that the finally block can restore them for
            // the tests after this one.
            var theme = AppSettings.ColourTheme;
            var scheme = AppSettings.ColourScheme;
            try
            {
                BottomBar(Resource.Id.miBottomNavigationSettings);
                Tap(Resource.Id.lytAppearanceSettings);
                Assert.IsType<AppearanceSettingsPage>(Device.TopActivity);

                // Tapping row 4 of the colour grid picks theme 4, and the app's primary colour
                // becomes that theme's portable colour converted for Android.
                Row(Resource.Id.colour_grid, 4);
                Assert.Equal(4, AppSettings.ColourTheme);
                Assert.Equal(GarnoLio.Common.UI.ColorFromPortableColour(AppThemeCore.Instance.ColourThemes[4].PrimaryColour), AppTheme.Instance.PrimaryColour);
                var swtDarkMode = Device.TopActivity.FindViewById<Switch>(Resource.Id.swtDarkMode);
                // The switch may start on from stored settings; turning it off first makes the
                // single tap below always end with dark mode on.
                if (swtDarkMode.Checked)
                {
                    Tap(Resource.Id.swtDarkMode);
                }
                Tap(Resource.Id.swtDarkMode);
                Assert.Equal(ColourScheme.Dark, AppSettings.ColourScheme);
                Assert.Equal(Resource.Style.AppTheme_Dark, AppTheme.Instance.CurrentTheme);
                Assert.True(Device.TopActivity.FindViewById<Switch>(Resource.Id.swtDarkMode).Checked);

                Back();
                // The back press must lead to the home page, which WaitFor checks on the device
                // queue.
                WaitFor(() => Device.TopActivity is HomePage);
            }
            finally
            {
                AppSettings.ColourTheme = theme;
                AppSettings.ColourScheme = scheme;
            }
        }

        [Fact]
        public void With_the_upgrade_and_an_account_Alexa_opens_the_services_skill_page_and_keeps_the_chosen_lists()
        {
            var skillUrl = "https://alexa.example.com/skills/garnolio";
            // The service hands out the skill URL the app opens, and the using block stops the
            // service at the end of the test.
            using (StartService(new ServiceOptions { BatchSize = 50, AlexaSkillUrl = skillUrl }))
            {
                // The Alexa connection is a Pro feature; the finally block turns Pro off again.
                SetPro(true);
                // This stays null until the list exists, so cleanup deletes only what was created.
                ShoppingList alexaList = null;
                try
                {
                    // Alexa needs a signed-in account; Run pumps the device queue until
                    // registration ends.
                    Run(AccountDetails.Instance.Register("alexa@example.com", "secret1", "secret1", CancellationToken.None));

                    BottomBar(Resource.Id.miBottomNavigationSettings);
                    Tap(Resource.Id.lytAmazonAlexaSettings);
                    var page = Assert.IsType<AlexaSettingsPage>(Device.TopActivity);
                    Assert.False(page.IsConnectedToAlexa);

                    // The count is taken before the tap so the wait below catches only a new
                    // external intent.
                    var externalIntents = Device.ExternalIntents.Count;
                    Tap(Resource.Id.btnConnectToAlexa);
                    // Connecting first shows a confirmation dialog, and its positive button goes
                    // on.
                    WaitFor(() => Device.TopWindow is AlertDialog);
                    ((AlertDialog)Device.TopWindow).GetButton((int)DialogButtonType.Positive).PerformClick();
                    WaitFor(() => Device.ExternalIntents.Count > externalIntents);
                    Assert.Equal(Intent.ActionView, Device.ExternalIntents.Last().Action);
                    // The view intent must carry the skill URL given to the service, not one built
                    // into the app.
                    Assert.Equal(skillUrl, Device.ExternalIntents.Last().Data.ToString());

                    // The skill's list reaches the app; the page shows it connected, with its lists.
                    alexaList = Run(ShoppingList.AddNew("Alexa shopping list"));
                    alexaList.ExternalListType = ExternalListType.Alexa;
                    alexaList.IsSyncedToExternalList = false;
                    Run(alexaList.SaveChanges());
                    WaitFor(() => page.IsConnectedToAlexa);
                    Assert.True(page.FindViewById(Resource.Id.btnDisconnectFromAlexa).IsShown);
                    // The row is found through the page's own list order by id, because the list
                    // view's rows follow that order.
                    var row = page.FindViewById<ListView>(Resource.Id.lvwShoppingLists).GetRowView(page.ShoppingLists.FindIndex(l => l.Id == alexaList.Id));
                    row.FindViewById<Switch>(Resource.Id.swtIsSyncedToExternalList).PerformClick();
                    // A fresh repository read checks that the switch was written to the database,
                    // not only to the page.
                    WaitFor(() => new ShoppingListRepository().GetByPK(alexaList.Id).IsSyncedToExternalList == true);
                }
                finally
                {
                    if (alexaList != null)
                    {
                        Run(alexaList.DeleteList());
                    }
                    AccountDetails.Instance.SignOut();
                    SetPro(false);
                }
            }
        }

        [Fact]
        public void Signed_out_and_free_the_sync_and_Alexa_pages_show_only_their_signing_in_panels_and_the_offer_hides_its_Alexa_row()
        {
            // The language is kept so that switching to German below can be undone.
            var language = Localization.Core.LocalizationCore.Instance.Language;
            try
            {
                BottomBar(Resource.Id.miBottomNavigationSettings);
                Tap(Resource.Id.lytSyncSettings);
                var syncPage = Assert.IsType<SyncSettingsPage>(Device.TopActivity);
                // Signed out, only the sign-in button is visible; sign-out and change-password
                // stay hidden.
                Assert.False(syncPage.FindViewById(Resource.Id.btnSignOut).IsShown);
                Assert.False(syncPage.FindViewById(Resource.Id.btnChangePassword).IsShown);
                Assert.True(syncPage.FindViewById(Resource.Id.btnSignIn).IsShown);
                Back();

                Tap(Resource.Id.lytAmazonAlexaSettings);
                var alexaPage = Assert.IsType<AlexaSettingsPage>(Device.TopActivity);
                Assert.False(alexaPage.FindViewById(Resource.Id.lblIsConnectedToAlexa).IsShown);
                Assert.False(alexaPage.FindViewById(Resource.Id.btnDisconnectFromAlexa).IsShown);
                Assert.True(alexaPage.FindViewById(Resource.Id.btnConnectToAlexa).IsShown);

                // In German the dialog from the connect button must leave its Alexa text row
                // hidden.
                Localization.Core.LocalizationCore.Instance.Language = Localization.Core.LocalizationCore.Instance.Languages.Single(l => l.Code == "de");
                Tap(Resource.Id.btnConnectToAlexa);
                WaitFor(() => Device.TopWindow != null);
                Assert.False(Device.TopWindow.FindViewById(Resource.Id.Licensing_txtAlexa).IsShown);
            }
            finally
            {
                Localization.Core.LocalizationCore.Instance.Language = language;
            }
        }

        [Fact]
        public void The_upgrade_offer_from_the_settings_ends_unpaid_on_the_store_and_stays_offered()
        {
            BottomBar(Resource.Id.miBottomNavigationSettings);
            var settingsPage = Assert.IsType<SettingsPage>(Device.TopActivity);
            // A free user sees the upgrade row on the settings page.
            Assert.Equal(Android.Views.ViewStates.Visible, settingsPage.FindViewById(Resource.Id.lytUpgradeSettings).Visibility);

            Tap(Resource.Id.lytUpgradeSettings);
            WaitFor(() => Device.TopWindow != null);
            var dialog = Device.TopWindow;
            Assert.Equal(Localization.Core.AppResources.Licensing_Upgrade_to_GarnoLio_Pro, ((TextView)dialog.FindViewById(Resource.Id.Licensing_txtUpgradeToGarnoLioPro)).Text);
            Tap(Resource.Id.Licensing_btnSubscribe);
            // Subscribing hands off to the store; the dialog closes without a completed purchase.
            WaitFor(() => Device.TopWindow == null);

            // Nothing was paid, so the app stays free and keeps offering the upgrade.
            Assert.False(LicensingCore.IsPro);
            Assert.Equal(Android.Views.ViewStates.Visible, settingsPage.FindViewById(Resource.Id.lytUpgradeSettings).Visibility);
        }

        /// <summary>
        /// Runs the device's queue until the app's task ends, as its work comes back to the UI thread.
        /// </summary>
        private static void Run(Task task)
        {
            // Blocking on the task directly would stop the queue its continuations need; WaitFor
            // keeps the queue moving.
            WaitFor(() => task.IsCompleted);
            // GetResult rethrows the task's own exception instead of an AggregateException.
            task.GetAwaiter().GetResult();
        }

        private static T Run<T>(Task<T> task)
        {
            // The task is waited for and any failure rethrown, so Result below returns at once.
            Run((Task)task);
            return task.Result;
        }
    }
}
