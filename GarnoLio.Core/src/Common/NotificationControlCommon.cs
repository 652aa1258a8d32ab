using System;
using System.Collections.Generic;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Common
{
    /// <summary>
    /// Controls the incremental popups that show up in the app.
    /// </summary>
    public class NotificationControlCommon
    {
        private const int MinimumRecipesToPromptForSyncingAcrossDevices = 10;
        private const int MinimumRecipesToPromptForAppReview = 30;
        private const int MinimumDaysCheckedToPromptForAppReview = 20;
        private const int MinimumDaysBetweenShowUpgradeDialog = 14;
        private const int MinimumDaysToShowUpgradeDialogEarly = 2;

        #region Properties

        /// <summary>
        /// True if an alert should be launched that prompts the user
        /// to write a review for the application
        /// </summary>
        public static bool ShouldPromptForAppReview
        {
            get
            {
                // Also requires more than 3 days since the sync prompt, so the two prompts never
                // appear back to back.
                if (!AppSettings.HasBeenPromptedAboutAppReview &&
                    HasUsedAppEnoughToPromptForAppReview &&
                    HasEnoughTimePassedSinceLastAppReviewPrompt(AppSettings.LastPromptedAboutAppReviewDateTime, AppSettings.AppReviewPrompts) &&
                    DateTime.UtcNow.Subtract(AppSettings.LastPromptedAboutSyncAcrossDevices) > TimeSpan.FromDays(3))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True if an alert should be launched that prompts the user
        /// about syncing their recipes across devices.
        /// </summary>
        public static bool ShouldPromptForSyncingAcrossDevices
        {
            get
            {
                if (!AppSettings.HasBeenPromptedAboutSyncAcrossDevices &&
                    HasEnoughTimePassedSinceLastSyncAcrossDevicesPrompt(AppSettings.LastPromptedAboutSyncAcrossDevices) &&
                    DateTime.UtcNow.Subtract(AppSettings.LastPromptedAboutAppReviewDateTime) > TimeSpan.FromDays(3) &&
                    RecipeCollection.Instance.List.Count >= MinimumRecipesToPromptForSyncingAcrossDevices)
                {
                    return true;
                }

                return false;
            }
        }

        public static bool ShouldShowUpgradeDialog
        {
            get
            {
                if (LicensingCore.IsPro)
                {
                    return false;
                }

                // The first dialog waits 2 days from first launch; after that it waits 14 days
                // from the last time it was shown. Comparison is by date only, so any time on the
                // due day passes.
                DateTime lastShownDate = AppSettings.LastShownUpgradeDialogDateTime != DateTime.MinValue ?
                    AppSettings.LastShownUpgradeDialogDateTime.AddDays(MinimumDaysBetweenShowUpgradeDialog) :
                    AppSettings.ShowUpgradeDialogInitialDateTime.AddDays(MinimumDaysToShowUpgradeDialogEarly);

                return DateTime.UtcNow.Date >= lastShownDate.Date;
            }
        }

        #endregion

        #region Contructor

        /// <summary>
        /// Static constructor
        /// </summary>
        static NotificationControlCommon()
        {
            // The first run stamps the check time. Users who were already prompted before get a
            // random wait of 0–364 extra days.
            if (AppSettings.LastCheckedForAppReviewPromptDateTime == DateTime.MinValue)
            {
                AppSettings.LastCheckedForAppReviewPromptDateTime = DateTime.UtcNow;

                if (AppSettings.LastPromptedAboutAppReviewDateTime != DateTime.MinValue)
                {
                    // If the user has been prompted before,
                    // then set the extra days to add a random time gap before checking for the review prompt next time
                    AppSettings.AppReviewExtraDaysToWaitUntilPrompt = new Random().Next(365);
                }
            }

            // Seeding these with the current time makes the first review prompt wait 30 days and
            // the first sync prompt wait 7 days from first launch.
            if (AppSettings.LastPromptedAboutAppReviewDateTime == DateTime.MinValue)
            {
                AppSettings.LastPromptedAboutAppReviewDateTime = DateTime.UtcNow;
            }

            if (AppSettings.LastPromptedAboutSyncAcrossDevices == DateTime.MinValue)
            {
                AppSettings.LastPromptedAboutSyncAcrossDevices = DateTime.UtcNow;
            }

            if (AppSettings.ShowUpgradeDialogInitialDateTime == DateTime.MinValue)
            {
                AppSettings.ShowUpgradeDialogInitialDateTime = DateTime.UtcNow;
            }
        }

        #endregion // Contructor

        #region Prompt for App Review Logic

        /// <summary>
        /// True if enough recipes have been added
        /// or the app has been opened enough days to prompt for the app review
        /// </summary>
        private static bool HasUsedAppEnoughToPromptForAppReview
        {
            get
            {
                return HasPaidAppBeenUsedEnough || HasFreeAppBeenUsedEnough;
            }
        }

        /// <summary>
        /// True if enough recipes have been added to prompt the user
        /// about reviewing the application
        /// </summary>
        private static bool HasPaidAppBeenUsedEnough
        {
            get
            {
                return RecipeCollection.Instance.List.Count >= MinimumRecipesToPromptForAppReview;
            }
        }

        /// <summary>
        /// True if the app has been opened on enough days and the extra waiting days have passed
        /// to prompt the user about reviewing the app.
        /// </summary>
        private static bool HasFreeAppBeenUsedEnough
        {
            // This getter has a side effect: it counts at most one day per calendar day, and only
            // when it is evaluated. Because ShouldPromptForAppReview short-circuits, days are
            // counted only while the user has not yet been prompted.
            get
            {
                if (AppSettings.PromptForAppReviewDaysChecked >= MinimumDaysCheckedToPromptForAppReview)
                {
                    // We've checked on enough days
                    return AppSettings.LastCheckedForAppReviewPromptDateTime.AddDays(AppSettings.AppReviewExtraDaysToWaitUntilPrompt) <= DateTime.UtcNow;
                }
                else if (AppSettings.LastCheckedForAppReviewPromptDateTime.Date < DateTime.UtcNow.Date)
                {
                    // Increment the number of days it's been checked if it is a new day
                    AppSettings.PromptForAppReviewDaysChecked++;
                    // Moving the check time forward also pushes back the extra-days deadline used
                    // above.
                    AppSettings.LastCheckedForAppReviewPromptDateTime = DateTime.UtcNow;
                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Determines if enough time has passed since the last app review has been asked.
        /// </summary>
        /// <param name="lastPromptedAboutAppReviewDateTime"></param>
        /// <param name="appReviewPrompts"></param>
        /// <returns>True if enough time has passed since the app review was prompted</returns>
        private static bool HasEnoughTimePassedSinceLastAppReviewPrompt(DateTime lastPromptedAboutAppReviewDateTime, int appReviewPrompts)
        {
            // The wait grows with the number of times the review prompt has been shown
            if (appReviewPrompts == 0 && DateTime.UtcNow.Subtract(lastPromptedAboutAppReviewDateTime) > TimeSpan.FromDays(30))
            {
                // 30 days before the first prompt
                return true;
            }
            else if (appReviewPrompts == 1 && DateTime.UtcNow.Subtract(lastPromptedAboutAppReviewDateTime) > TimeSpan.FromDays(60))
            {
                // Two months after the first prompt
                return true;
            }
            else if (appReviewPrompts == 2 && DateTime.UtcNow.Subtract(lastPromptedAboutAppReviewDateTime) > TimeSpan.FromDays(90))
            {
                // Three months after the second prompt
                return true;
            }
            else if (appReviewPrompts == 3 && DateTime.UtcNow.Subtract(lastPromptedAboutAppReviewDateTime) > TimeSpan.FromDays(200))
            {
                // 200 days after the third prompt
                return true;
            }
            else if (appReviewPrompts > 3 && DateTime.UtcNow.Subtract(lastPromptedAboutAppReviewDateTime) > TimeSpan.FromDays(365))
            {
                // Once a year after that
                return true;
            }

            return false;
        }

        #endregion // Prompt for App Review Logic

        #region Prompt for Syncing Across Devices

        /// <summary>
        /// Determines if enough time has passed since the last sync across devices prompt has been asked.
        /// </summary>
        /// <param name="lastPromptedAboutSyncAcrossDevices"></param>
        /// <returns></returns>
        private static bool HasEnoughTimePassedSinceLastSyncAcrossDevicesPrompt(DateTime lastPromptedAboutSyncAcrossDevices)
        {
            // Reads the setting directly; the parameter's value is not used.
            return DateTime.UtcNow.Subtract(AppSettings.LastPromptedAboutSyncAcrossDevices) > TimeSpan.FromDays(7);
        }

        #endregion // Prompt for Syncing Across Device

        #region Variant Tests

        /// <summary>
        /// Picks one argument uniformly at random. An empty argument list throws.
        /// </summary>
        private static T GetRandomVariant<T>(params T[] variants)
        {
            return variants[new Random().Next(variants.Length)];
        }

        #endregion // Variant Tests
    }
}
