/*
 * Checks the free version's limits through LicensingCore and the recipe pages, with a recording
 * ILicensing in place of the real upgrade dialog so that each refusal can be counted and its text
 * compared. The constructor and Dispose reset the cached paid flag and swap the recorder in and
 * out around every test. The Core collection keeps these tests from running alongside other tests
 * that share the same static settings and recipe collection. The gates are awaited in a fixed
 * order, so the recorded messages line up with the calls that produced them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.StandIn;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;
using GarnoLio.Pages;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The free version's limits and the upgrade prompt. Each test starts unpaid and leaves the
    /// core unpaid.
    /// </summary>
    [Collection("Core")]
    public class LicensingTests : IDisposable
    {
        private readonly RecordingLicensing licensing = new RecordingLicensing();

        /// <summary>
        /// This runs before every test. The cached paid flag is what the gates read here, and
        /// pointing the locator at the recorder captures every upgrade prompt instead of showing
        /// one.
        /// </summary>
        public LicensingTests(CoreFixture fixture)
        {
            AppSettings.CachedIsProUpgradeLicenseActive = false;
            ServiceLocator.Licensing = licensing;
        }

        public void Dispose()
        {
            AppSettings.CachedIsProUpgradeLicenseActive = false;
            ServiceLocator.Licensing = null;
        }

        [Fact]
        public async Task FreeVersionRefusesSyncSharingLinksAndAlexaWithTheUpgradeOffer()
        {
            // The shared collection must already hold at least one recipe, because List[0] throws
            // on an empty list.
            var recipe = RecipeCollection.Instance.List[0];

            // A refused share returns false and must leave the recipe unshared, so the refusal
            // happens before anything is marked as shared.
            Assert.False(await RecipeSharing.ShareRecipe(this, recipe, shareRecipeAsLink: true));
            Assert.False(recipe.IsShared);
            Assert.False(await LicensingCore.CanShareMealPlanner(this));
            Assert.False(await LicensingCore.CanSync(this));
            Assert.False(await LicensingCore.CanConnectToAlexa(this));
            // There is one message for each refused gate, in call order. The trial check further
            // down runs after this comparison, so its message is not part of it.
            Assert.Equal(new List<string>
            {
                AppResources.Licensing_SharingNotAvailableInFreeVersion,
                AppResources.Licensing_SharingMealPlannerNotAvailableInFreeVersion,
                AppResources.Licensing_Syncing_is_not_available_in_the_free_version_of_GarnoLio,
                AppResources.Licensing_ConnectingToAmazonAlexaNotAvailableInFreeVersion
            }, licensing.Messages);
            // Each gate passes its sender argument to the licensing service unchanged.
            Assert.All(licensing.Senders, s => Assert.Same(this, s));

            // A trial left in the cache unlocks nothing.
            AppSettings.CachedIsTrial = true;
            Assert.False(await LicensingCore.CanSync(this));
        }

        [Fact]
        public async Task FreeVersionImportsOnlyUpToTheRecipeLimit()
        {
            // This is the number of free slots left. With a limit of 20 and 15 stored recipes,
            // room is 5, so importing 5 passes and importing 6 is refused.
            var room = LicensingCore.FreeVersionMaximumRecipes - RecipeCollection.Instance.List.Count;

            Assert.True(await LicensingCore.CanImportFile(room, this));
            // An import that is allowed raises no prompt.
            Assert.Empty(licensing.Messages);
            Assert.False(await LicensingCore.CanImportFile(room + 1, this));
            // Messages[0] is the refusal's prompt, since the allowed call added none. Contains
            // allows extra text around the formatted limit.
            Assert.Contains(string.Format(AppResources.Licensing_The_free_version_of_GarnoLio_allows_you_to_store_up_to__0__recipes, LicensingCore.FreeVersionMaximumRecipes), licensing.Messages[0]);
        }

        [Fact]
        public async Task AtTheLimitANewDuplicatedOrImportedRecipeGetsTheUpgradeOfferAndIsNotSaved()
        {
            // Saves filler recipes until the collection reaches the limit. They stay in the shared
            // collection afterwards.
            while (RecipeCollection.Instance.List.Count < LicensingCore.FreeVersionMaximumRecipes)
            {
                await new Recipe { Title = "Limit filler" }.AddUpdateRecipe();
            }
            var count = RecipeCollection.Instance.List.Count;
            // The page flow needs a working UI dispatcher. The previous one is kept here and
            // restored in finally.
            var dispatcher = ServiceLocator.UIDispatcher;
            ServiceLocator.UIDispatcher = new UIDispatcher();
            try
            {
                Device.StartActivity(new Intent(Application.Context, typeof(RecipeListPage)), null, -1);
                Device.RunUntilIdle();
                var listPage = Device.TopActivity;

                // Three separate ways of getting a new recipe are tried from the list page while
                // the collection is at the limit.
                await RecipeEditPage.NewRecipe(listPage);
                await RecipeEditPage.DuplicateRecipe(listPage, RecipeCollection.Instance.List[0].Id);
                RecipeEditPage.AddRecipe(listPage, new Recipe { Title = "Imported over the limit" });
                Device.RunUntilIdle();
                // Exactly one edit page is open after the three attempts, and the rest of the test
                // checks what its save does.
                var editPage = Assert.Single(Device.Activities.OfType<RecipeEditPage>());
                await editPage.Save();

                // A refused save keeps the user on the edit page and stores nothing.
                Assert.Same(editPage, Device.TopActivity);
                Assert.Equal(count, RecipeCollection.Instance.List.Count);
                Assert.Equal(3, licensing.Messages.Count);
                // The expected text is formatted with 20, so this assertion holds only while the
                // free limit is 20.
                Assert.All(licensing.Messages, m => Assert.Contains(string.Format(AppResources.Licensing_The_free_version_of_GarnoLio_allows_you_to_store_up_to__0__recipes, 20), m));
            }
            finally
            {
                // The activities are copied to a list before finishing, so the loop does not
                // enumerate a collection that Finish may change. RunUntilIdle then lets the
                // finishes complete before the dispatcher is swapped back.
                foreach (var activity in Device.Activities.ToList())
                {
                    activity.Finish();
                }
                Device.RunUntilIdle();
                ServiceLocator.UIDispatcher = dispatcher;
            }
        }

        [Fact]
        public async Task ProFromThePurchaseAnswerUnlocksEveryGate()
        {
            // Sets the cached flag as if a purchase had been reported. IsPro and every gate below
            // read this flag.
            AppSettings.CachedIsProUpgradeLicenseActive = true;

            Assert.True(LicensingCore.IsPro);
            Assert.True(await LicensingCore.CanSync(this));
            Assert.True(await LicensingCore.CanShareMealPlanner(this));
            // 1000 is far over the free limit, so a pass here shows that the limit is lifted
            // altogether.
            Assert.True(await LicensingCore.CanImportFile(1000, this));
            Assert.False(NotificationControlCommon.ShouldShowUpgradeDialog);
            Assert.Empty(licensing.Messages);
        }

        [Fact]
        public void UpgradePromptComesTwoDaysAfterFirstLaunchThenEveryFourteenDays()
        {
            // With the last-shown date at MinValue, only the first-launch date decides the first
            // two checks: one day after launch is too early, and two days is enough.
            AppSettings.LastShownUpgradeDialogDateTime = DateTime.MinValue;
            AppSettings.ShowUpgradeDialogInitialDateTime = DateTime.UtcNow.AddDays(-1);
            Assert.False(NotificationControlCommon.ShouldShowUpgradeDialog);
            AppSettings.ShowUpgradeDialogInitialDateTime = DateTime.UtcNow.AddDays(-2);
            Assert.True(NotificationControlCommon.ShouldShowUpgradeDialog);

            // Once a last-shown date is set, the fourteen-day gap decides: thirteen days is too
            // soon, and fourteen allows the prompt again.
            AppSettings.LastShownUpgradeDialogDateTime = DateTime.UtcNow.AddDays(-13);
            Assert.False(NotificationControlCommon.ShouldShowUpgradeDialog);
            AppSettings.LastShownUpgradeDialogDateTime = DateTime.UtcNow.AddDays(-14);
            Assert.True(NotificationControlCommon.ShouldShowUpgradeDialog);
        }

        /// <summary>
        /// Replaces the licensing service for these tests. It records each prompt's sender and text
        /// in call order and completes at once, so awaited gates carry on without any UI.
        /// </summary>
        private class RecordingLicensing : ILicensing
        {
            public List<string> Messages { get; } = new List<string>();
            public List<object> Senders { get; } = new List<object>();

            public Task ShowUpgradeDialog(object sender, string message)
            {
                Senders.Add(sender);
                Messages.Add(message);
                return Task.CompletedTask;
            }
        }
    }
}
