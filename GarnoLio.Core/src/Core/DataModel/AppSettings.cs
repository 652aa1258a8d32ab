/*
 * Exposes the app's saved preferences and state as static properties, each a thin wrapper that
 * reads or writes one named value through ServiceLocator.AppSettingsUtils, which does the actual
 * storage. A read passes a default for that setting and a write passes the new value; nothing is
 * cached here, so every get and set goes straight to the store. Enum settings are written as their
 * integer value and read back as the enum type, DateTime settings go through the round-trip
 * accessors, and the app version is kept as a string. The properties in the first region pass
 * their keys as string literals, while most later ones let the private helpers take the key from
 * the calling property's name.
 */
using System;
using System.Globalization;

using Localization.Core;

using GarnoLio.Core.Interface.DataModel;

using ServiceLocator = GarnoLio.Core.ServiceLocator;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Holds no instance state; every member is static and all shared state lives behind
    /// ServiceLocator.AppSettingsUtils. Every accessor dereferences that member, so it must be set
    /// before any property here is touched.
    /// </summary>
    public class AppSettings
    {
        #region Default App Settings Methods

        /// <summary>
        /// Gets the specified atomic (non-enum) application setting.
        /// </summary>
        /// <typeparam name="T">The type of the attribute being retrieved.</typeparam>
        /// <param name="defaultValue">The default value of the setting.</param>
        /// <param name="name">The name of the setting. This optional field is retrieved
        /// from the calling property at compile time using a special attribute. Leave self set to null in the property call.</param>
        /// <returns>The attribute value.</returns>
        static T GetAppSetting<T>(T defaultValue, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // The argument order flips here. The helper takes (default, name) so that
            // CallerMemberName can fill the trailing name, while AppSettingsUtils takes (name,
            // default). Called from a property accessor with no name, name becomes the property's
            // own name, for example PromptForAppReviewDaysChecked, for both its get and its set,
            // so the two accessors reach the same key. Renaming such a property therefore changes
            // its storage key and leaves values saved under the old name unread.
            return ServiceLocator.AppSettingsUtils.GetAppSetting<T>(name, defaultValue);
        }

        /// <summary>
        /// Sets the specified atomic (non-enum) application setting.
        /// </summary>
        /// <typeparam name="T">The type of the attribute being set.</typeparam>
        /// <param name="value">The value the setting should be set to.</param>
        /// <param name="name">The name of the setting. This optional field is retrieved
        /// from the calling property at compile time using a special attribute. Leave self set to null in the property call.</param>
        static void SetAppSetting<T>(T value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // Mirror of GetAppSetting. Passing a name explicitly would override the caller's name,
            // but none of the accessors in this class do that, so the key is always the calling
            // property's name.
            ServiceLocator.AppSettingsUtils.SetAppSetting<T>(name, value);
        }

        /// <summary>
        /// Gets the specified enum application setting.
        /// </summary>
        /// <typeparam name="T">The type of the attribute being retrieved.</typeparam>
        /// <param name="defaultValue">The default value of the setting.</param>
        /// <param name="name">The name of the setting. This optional field is retrieved
        /// from the calling property at compile time using a special attribute. Leave self set to null in the property call.</param>
        /// <returns>The attribute value.</returns>
        static T GetEnumAppSetting<T>(T defaultValue, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // The type argument here is the enum type itself, while every matching set call passes
            // int. So the stored form is the integer, and the enum type matters only when the
            // value is read back.
            return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<T>(name, defaultValue);
        }

        /// <summary>
        /// Sets the specified enum application setting.
        /// </summary>
        /// <typeparam name="T">The type of the attribute being set.</typeparam>
        /// <param name="value">The value the setting should be set to.</param>
        /// <param name="name">The name of the setting. This optional field is retrieved
        /// from the calling property at compile time using a special attribute. Leave self set to null in the property call.</param>
        static void SetEnumAppSetting<T>(T value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // T is int at every call site in this class, because each enum setter casts before
            // calling. For example, CookbookPhotoPosition.Centre is written as its underlying
            // number, so changing the numeric value of an enum member changes what numbers that
            // are already stored mean.
            ServiceLocator.AppSettingsUtils.SetEnumAppSetting<T>(name, value);
        }

        /// <summary>
        /// Gets the specified DateTime application setting.
        /// </summary>
        /// <param name="defaultValue">The default value of the setting.</param>
        /// <param name="name">The name of the setting. This optional field is retrieved
        /// from the calling property at compile time using a special attribute. Leave self set to null in the property call.</param>
        /// <returns>The attribute value.</returns>
        static DateTime GetDateTimeRoundTripAppSetting(DateTime defaultValue, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // Every DateTime setting in this class is read and written either through this pair or
            // through the equivalent direct AppSettingsUtils round-trip calls, and never through
            // GetAppSetting<DateTime>. This keeps all dates on one conversion path.
            return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting(name, defaultValue);
        }

        /// <summary>
        /// Sets the specified DateTime application setting.
        /// </summary>
        /// <param name="value">The value the setting should be set to.</param>
        /// <param name="name">The name of the setting. This optional field is retrieved
        /// from the calling property at compile time using a special attribute. Leave self set to null in the property call.</param>
        static void SetDateTimeRoundTripAppSetting(DateTime value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // Uses the same name derivation as the getter, so a property that calls both helpers
            // with no name writes to the key it reads from.
            ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting(name, value);
        }

        #endregion

        #region Application State Settings

        /// <summary>
        /// Properties in this region call AppSettingsUtils directly with a string literal that
        /// equals the property name. The literal, not the property name, is the key, so a rename
        /// must leave the literal unchanged to keep saved values.
        /// </summary>
        public static RecipeSortOrder RecipeSortOrder
        {
            get
            {
                // The property and the enum share the name RecipeSortOrder. C# resolves
                // RecipeSortOrder.Title to the enum member because the property's type has that
                // same name, so the default passed is the enum value Title.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<RecipeSortOrder>("RecipeSortOrder", RecipeSortOrder.Title);
            }
            set
            {
                // The cast to int stores the enum's number, which matches how every other enum
                // setter in this class writes.
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("RecipeSortOrder", (int)value);
            }
        }

        public static RecipeSortOrder RecipeSearchSortOrder
        {
            get
            {
                // Uses the same enum type as RecipeSortOrder but its own key and a different
                // default, Relevance, so the search sort and the plain list sort are stored
                // independently.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<RecipeSortOrder>("RecipeSearchSortOrder", RecipeSortOrder.Relevance);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("RecipeSearchSortOrder", (int)value);
            }
        }

        public static int RecipeViewZoomLevel
        {
            get
            {
                // The default is 0. No range is enforced here, so any int, including a negative
                // one, is stored exactly as the setter receives it, and callers must keep it
                // within sensible bounds.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<int>("RecipeViewZoomLevel", 0);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<int>("RecipeViewZoomLevel", value);
            }
        }

        public static ShoppingListPrintPageColumnLayoutOptions ShoppingListPrintPageColumnLayoutOptions
        {
            get
            {
                // The default is MultipleColumns. The stored number is read back as
                // ShoppingListPrintPageColumnLayoutOptions, so the enum's numbering ties saved
                // values to layouts.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<ShoppingListPrintPageColumnLayoutOptions>("ShoppingListPrintPageColumnLayoutOptions", ShoppingListPrintPageColumnLayoutOptions.MultipleColumns);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("ShoppingListPrintPageColumnLayoutOptions", (int)value);
            }
        }

        public static Version AppVersion
        {
            get
            {
                Version appVersion;

                // Passes null as the default, so an absent or empty stored string takes the
                // fallback branch below instead of reaching the Version constructor.
                string appVersionString = ServiceLocator.AppSettingsUtils.GetAppSetting<string>("AppVersion", null);
                if (!string.IsNullOrEmpty(appVersionString))
                {
                    // Version(string) accepts two to four dot-separated numeric parts. For
                    // example, "2.3.1" gives Major 2, Minor 3, Build 1 and Revision -1. A
                    // non-empty string in any other shape makes the constructor throw; there is no
                    // fallback on that path.
                    appVersion = new Version(appVersionString);
                }
                else
                {
                    // This is the fallback for an absent or empty value, so the getter either
                    // returns a Version or throws, and it never returns null.
                    appVersion = new Version(1, 0, 0, 0);
                }

                return appVersion;
            }
            set
            {
                // Version.ToString() writes only the components that were set. For example, new
                // Version(2, 3) is stored as "2.3", and the getter's Version(string) parses that
                // back into an equal Version.
                ServiceLocator.AppSettingsUtils.SetAppSetting<string>("AppVersion", value.ToString());
            }
        }

        public static DateTime LastRecipeSyncMaxLastModified
        {
            get
            {
                // Each sync property defaults to SyncRequest.MinLastSyncMaxLastModified rather
                // than DateTime.MinValue. Each entity type has its own key, so the recipe
                // watermark moves independently of those for shopping lists, meals, courses and
                // the rest.
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastRecipeSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                // Stores whatever value is passed. Nothing here checks that the new value is later
                // than the old one, so keeping the watermark moving forward is left to the caller.
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastRecipeSyncMaxLastModified", value);
            }
        }

        public static DateTime LastShoppingListCategorySyncMaxLastModified
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastShoppingListCategorySyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastShoppingListCategorySyncMaxLastModified", value);
            }
        }

        public static DateTime LastShoppingListCategoryItemSyncMaxLastModified
        {
            get
            {
                // Category items use a key separate from
                // LastShoppingListCategorySyncMaxLastModified, so writing or resetting one leaves
                // the other as it was.
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastShoppingListCategoryItemSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastShoppingListCategoryItemSyncMaxLastModified", value);
            }
        }

        public static DateTime LastShoppingListSyncMaxLastModified
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastShoppingListSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastShoppingListSyncMaxLastModified", value);
            }
        }

        public static DateTime LastShoppingListItemSyncMaxLastModified
        {
            get
            {
                // Shopping list items are tracked apart from the shopping lists themselves, under
                // their own key, with the same floor default.
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastShoppingListItemSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastShoppingListItemSyncMaxLastModified", value);
            }
        }

        public static DateTime LastMealSyncMaxLastModified
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastMealSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastMealSyncMaxLastModified", value);
            }
        }

        public static DateTime LastCourseSyncMaxLastModified
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastCourseSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastCourseSyncMaxLastModified", value);
            }
        }

        public static DateTime LastCategorySyncMaxLastModified
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastCategorySyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastCategorySyncMaxLastModified", value);
            }
        }

        public static DateTime LastCollectionSyncMaxLastModified
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastCollectionSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastCollectionSyncMaxLastModified", value);
            }
        }

        public static DateTime LastMealTypeSyncMaxLastModified
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastMealTypeSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastMealTypeSyncMaxLastModified", value);
            }
        }

        public static DateTime LastMealPlannerSyncMaxLastModified
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastMealPlannerSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastMealPlannerSyncMaxLastModified", value);
            }
        }

        public static DateTime LastCookbookSyncMaxLastModified
        {
            get
            {
                // Uses the same pattern as the other watermarks: its own key, the round-trip
                // DateTime accessors, and SyncRequest.MinLastSyncMaxLastModified when nothing has
                // been stored.
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastCookbookSyncMaxLastModified", SyncRequest.MinLastSyncMaxLastModified);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastCookbookSyncMaxLastModified", value);
            }
        }

        public static bool AccountIsSignedIn
        {
            get
            {
                // Defaults to false, so a fresh store reads as signed out. The flag is stored
                // independently of the email, password and token below, and changing it neither
                // clears nor checks them.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("AccountIsSignedIn", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("AccountIsSignedIn", value);
            }
        }

        public static byte[] AccountEmailAddress
        {
            get
            {
                // Stored and returned as raw bytes, with null as the default. This class does no
                // conversion to or from text, so the layout of these bytes is decided wherever the
                // value is produced.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<byte[]>("AccountEmailAddress", null);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<byte[]>("AccountEmailAddress", value);
            }
        }

        public static byte[] AccountPassword
        {
            get
            {
                // Handled the same way as AccountEmailAddress, as a byte array under its own key
                // with a null default. Nothing here inspects the bytes.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<byte[]>("AccountPassword", null);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<byte[]>("AccountPassword", value);
            }
        }

        public static string AccountBearerToken
        {
            get
            {
                // Kept as a plain string with a null default, so callers can test for null to tell
                // that no token has been stored.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<string>("AccountBearerToken", null);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<string>("AccountBearerToken", value);
            }
        }

        public static DateTime LastPromptedAboutAppReviewDateTime
        {
            get
            {
                // DateTime.MinValue as the default means any comparison with the current time
                // treats an unset value as long past.
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastPromptedAboutAppReviewDateTime", DateTime.MinValue);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastPromptedAboutAppReviewDateTime", value);
            }
        }

        public static bool HasBeenPromptedAboutAppReview
        {
            get
            {
                // Stored separately from LastPromptedAboutAppReviewDateTime. Setting one does not
                // update the other, so callers must write both to keep them consistent.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenPromptedAboutAppReview", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenPromptedAboutAppReview", value);
            }
        }

        public static int AppReviewPrompts
        {
            get
            {
                // A counter with a default of 0. Nothing here increments it; each caller reads it,
                // adds to it and writes it back, and no bounds are enforced.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<int>("AppReviewPrompts", 0);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<int>("AppReviewPrompts", value);
            }
        }

        /// <summary>
        /// Days that have been checked for the App Review Prompt.
        /// </summary>
        public static int PromptForAppReviewDaysChecked
        {
            // Relies on the helper for its key, which is therefore
            // "PromptForAppReviewDaysChecked". The default passed is 0.
            get { return GetAppSetting<int>(0); }
            set { SetAppSetting<int>(value); }
        }

        public static DateTime LastCheckedForAppReviewPromptDateTime
        {
            get
            {
                // Uses the same MinValue default as the other prompt timestamps, so an unset value
                // compares as earlier than any real check.
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastCheckedForAppReviewPromptDateTime", DateTime.MinValue);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastCheckedForAppReviewPromptDateTime", value);
            }
        }

        /// <summary>
        /// Additional number of days to wait after initial prompt until next prompt attempt.
        /// </summary>
        public static int AppReviewExtraDaysToWaitUntilPrompt
        {
            // The key is "AppReviewExtraDaysToWaitUntilPrompt", taken from the property name, and
            // the default is 0. Any int is stored as given.
            get { return GetAppSetting<int>(0); }
            set { SetAppSetting<int>(value); }
        }

        public static DateTime LastPromptedAboutSyncAcrossDevices
        {
            get
            {
                // Mirrors the app-review prompt timestamp but uses its own key, and
                // DateTime.MinValue stands for never prompted.
                return ServiceLocator.AppSettingsUtils.GetDateTimeRoundTripAppSetting("LastPromptedAboutSyncAcrossDevices", DateTime.MinValue);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetDateTimeRoundTripAppSetting("LastPromptedAboutSyncAcrossDevices", value);
            }
        }

        public static bool HasBeenPromptedAboutSyncAcrossDevices
        {
            get
            {
                // Defaults to false and is stored independently of
                // LastPromptedAboutSyncAcrossDevices above.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenPromptedAboutSyncAcrossDevices", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenPromptedAboutSyncAcrossDevices", value);
            }
        }

        public static string RecentlyViewedRecipeIds
        {
            get
            {
                // The default is string.Empty rather than null, so callers can use string methods
                // without a null check. Note that string.Split on the empty string still returns
                // one empty element rather than none. The format of the joined ids is set by
                // whoever writes the value.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<string>("RecentlyViewedRecipeIds", string.Empty);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<string>("RecentlyViewedRecipeIds", value);
            }
        }

        public static string PinnedRecipeIds
        {
            get
            {
                // Uses the same empty-string default and string handling as
                // RecentlyViewedRecipeIds, under a separate key, so pinned and recently viewed
                // lists never overwrite each other.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<string>("PinnedRecipeIds", string.Empty);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<string>("PinnedRecipeIds", value);
            }
        }

        public static bool CachedIsProUpgradeLicenseActive
        {
            get
            {
                // A cached flag with a default of false. It is stored only when set, and nothing
                // here refreshes it.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("CachedIsProUpgradeLicenseActive", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("CachedIsProUpgradeLicenseActive", value);
            }
        }

        public static bool CachedIsTrial
        {
            get
            {
                // Defaults to true, the opposite of CachedIsProUpgradeLicenseActive. So before any
                // cached licence result is written, the app reads as a trial without the upgrade.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("CachedIsTrial", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("CachedIsTrial", value);
            }
        }

        public static bool HasBeenShownRecipeImportFirstRunMessage
        {
            get
            {
                // Like every HasBeenShown flag in this class, this starts false, so the message
                // counts as not yet shown. Each message has its own key, so marking one as shown
                // leaves the others unchanged.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownRecipeImportFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownRecipeImportFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownRecipeImportFirstRecipeFoundMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownRecipeImportFirstRecipeFoundMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownRecipeImportFirstRecipeFoundMessage", value);
            }
        }

        public static bool HasBeenShownRecipeScanMultiplePhotosSelectedFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownRecipeScanMultiplePhotosSelectedFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownRecipeScanMultiplePhotosSelectedFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownRecipeScanSetPropertyFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownRecipeScanSetPropertyFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownRecipeScanSetPropertyFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownRecipeScanTakePhotoFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownRecipeScanTakePhotoFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownRecipeScanTakePhotoFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownRecipeScanRecipeFoundFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownRecipeScanRecipeFoundFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownRecipeScanRecipeFoundFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownReturnFromScanPreviewFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownReturnFromScanPreviewFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownReturnFromScanPreviewFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownRecipeScanPDFPageSelectAndScanFirstRunMessage
        {
            get
            {
                // Follows the same first-run pattern as the flags above, with a false default and
                // its own literal key.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownRecipeScanPDFPageSelectAndScanFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownRecipeScanPDFPageSelectAndScanFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownRecipeScanSelectPhotoFromScanFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownRecipeScanSelectPhotoFromScanFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownRecipeScanSelectPhotoFromScanFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownAddFromTextSetPropertyFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownAddFromTextSetPropertyFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownAddFromTextSetPropertyFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownAddFromTextRecipeFoundFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownAddFromTextRecipeFoundFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownAddFromTextRecipeFoundFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownAddFromTextReturnFromScanPreviewFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownAddFromTextReturnFromScanPreviewFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownAddFromTextReturnFromScanPreviewFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownMonthlyPlannerCopyMoveFirstRunMessage
        {
            get
            {
                // Another independent first-run flag. Resetting it to false would make the message
                // count as unshown again.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownMonthlyPlannerCopyMoveFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownMonthlyPlannerCopyMoveFirstRunMessage", value);
            }
        }

        public static string MealTypeName
        {
            get
            {
                // The default argument AppResources.MealType_Dinner is evaluated on every get.
                // Until a name is stored, the result is whatever that resource returns at that
                // moment; after a set, the stored string is returned.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<string>("MealTypeName", AppResources.MealType_Dinner);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<string>("MealTypeName", value);
            }
        }

        public static MealPlannerCalendarType MealPlannerCalendarType
        {
            get
            {
                // Defaults to Weekly, and the number is stored through the enum setter below.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<MealPlannerCalendarType>("MealPlannerCalendarType", MealPlannerCalendarType.Weekly);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("MealPlannerCalendarType", (int)value);
            }
        }

        public static DayOfWeek MealPlannerFirstDayOfWeek
        {
            get
            {
                // The default is read from CultureInfo.CurrentCulture on every get, for example
                // Sunday under en-US and Monday under en-GB, so an unset value follows the current
                // culture. Once a value has been set, the stored number is used whatever the
                // culture.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<DayOfWeek>("MealPlannerFirstDayOfWeek", CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
            }
            set
            {
                // DayOfWeek numbers run from Sunday = 0 to Saturday = 6, so (int)DayOfWeek.Monday
                // writes 1.
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("MealPlannerFirstDayOfWeek", (int)value);
            }
        }

        /// <summary>
        /// Is the Split View Pane open by default?
        /// </summary>
        public static bool IsSplitViewPaneOpen
        {
            get
            {
                // Defaults to true, so the pane reads as open until false is stored.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("IsSplitViewPaneOpen", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("IsSplitViewPaneOpen", value);
            }
        }

        /// <summary>
        /// Should the recipe be shared as a link?
        /// </summary>
        public static bool ShareRecipeAsLink
        {
            get
            {
                // Defaults to true. Only the flag is stored here; how a share is built from it is
                // decided elsewhere.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("ShareRecipeAsLink", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("ShareRecipeAsLink", value);
            }
        }

        public static ShoppingListItemGroupType ShoppingListItemGroupType
        {
            get
            {
                // Defaults to grouping by Category, stored as the enum's number.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<ShoppingListItemGroupType>("ShoppingListItemGroupType", ShoppingListItemGroupType.Category);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("ShoppingListItemGroupType", (int)value);
            }
        }

        public static ShoppingListItemSortOrder ShoppingListItemSortOrder
        {
            get
            {
                // Defaults to Manual. It is stored separately from ShoppingListItemGroupType, so
                // changing the grouping does not change the sort order.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<ShoppingListItemSortOrder>("ShoppingListItemSortOrder", ShoppingListItemSortOrder.Manual);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("ShoppingListItemSortOrder", (int)value);
            }
        }

        public static bool ShoppingListShowCheckedItemsAtBottom
        {
            get
            {
                // The shopping list display flags default to true and each has its own key.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("ShoppingListShowCheckedItemsAtBottom", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("ShoppingListShowCheckedItemsAtBottom", value);
            }
        }

        public static bool ShoppingListShowRecipeTitles
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("ShoppingListShowRecipeTitles", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("ShoppingListShowRecipeTitles", value);
            }
        }

        public static bool ShoppingListCombineSimilarItems
        {
            get
            {
                // Defaults to true, independent of the other shopping list flags.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("ShoppingListCombineSimilarItems", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("ShoppingListCombineSimilarItems", value);
            }
        }

        public static string LanguageCode
        {
            get
            {
                // Defaults to null. No check of the code's format happens here, so any string,
                // including an empty one, is stored as given.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<string>("LanguageCode", null);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<string>("LanguageCode", value);
            }
        }

        public static int ColourTheme
        {
            get
            {
                // A plain int with a default of 0. It has a separate key from ColourScheme below,
                // and neither value is checked against the other.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<int>("ColourTheme", 0);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<int>("ColourTheme", value);
            }
        }

        public static ColourScheme ColourScheme
        {
            get
            {
                // Defaults to Light, and the enum number is stored by the setter.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<ColourScheme>("ColourScheme", ColourScheme.Light);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("ColourScheme", (int)value);
            }
        }

        public static bool ShowScrollingRecipePhotos
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("ShowScrollingRecipePhotos", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("ShowScrollingRecipePhotos", value);
            }
        }

        public static bool HighlightRecipeIngredientQuantities
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HighlightRecipeIngredientQuantities", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HighlightRecipeIngredientQuantities", value);
            }
        }

        public static bool PinTodaysMeals
        {
            get
            {
                // Defaults to true, like the other display toggles here.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("PinTodaysMeals", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("PinTodaysMeals", value);
            }
        }

        public static int MealPlanCreatorNumberOfDays
        {
            get
            {
                // Defaults to 7. No bounds are enforced, so 0 or a negative count would be stored
                // and returned as given.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<int>("MealPlanCreatorNumberOfDays", 7);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<int>("MealPlanCreatorNumberOfDays", value);
            }
        }

        public static bool MealPlanCreatorExcludeWeekends
        {
            get
            {
                // Defaults to false and is stored independently of the day count above.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("MealPlanCreatorExcludeWeekends", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("MealPlanCreatorExcludeWeekends", value);
            }
        }

        public static string MealPlanCreatorMealTypeName
        {
            get
            {
                // Has its own key, separate from MealTypeName, but the same resource-based
                // default, so the two can diverge once either is set.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<string>("MealPlanCreatorMealTypeName", AppResources.MealType_Dinner);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<string>("MealPlanCreatorMealTypeName", value);
            }
        }

        public static bool HasBeenShownMealPlanCreatorQueryFirstRunMessage
        {
            get
            {
                // A first-run flag for the meal plan creator query screen, with a false default
                // and its own key.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownMealPlanCreatorQueryFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownMealPlanCreatorQueryFirstRunMessage", value);
            }
        }

        public static bool HasBeenShownMealPlanCreatorListFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownMealPlanCreatorListFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownMealPlanCreatorListFirstRunMessage", value);
            }
        }

        public static HomePageRecipeGroupType HomePageRecipeGroupType
        {
            get
            {
                // Defaults to Courses, read back as HomePageRecipeGroupType from the stored
                // number.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<HomePageRecipeGroupType>("HomePageRecipeGroupType", HomePageRecipeGroupType.Courses);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("HomePageRecipeGroupType", (int)value);
            }
        }

        public static RecipeListViewSize RecipeListViewSize
        {
            get
            {
                // Defaults to Medium, and the setter stores the enum's number.
                return ServiceLocator.AppSettingsUtils.GetEnumAppSetting<RecipeListViewSize>("RecipeListViewSize", RecipeListViewSize.Medium);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("RecipeListViewSize", (int)value);
            }
        }

        public static bool HasBeenShownSortByAddedDateFirstRunMessage
        {
            get
            {
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("HasBeenShownSortByAddedDateFirstRunMessage", false);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("HasBeenShownSortByAddedDateFirstRunMessage", value);
            }
        }

        public static bool KeepScreenOn
        {
            get
            {
                // Defaults to true, so the screen-on preference is enabled until false is stored.
                return ServiceLocator.AppSettingsUtils.GetAppSetting<bool>("KeepScreenOn", true);
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetAppSetting<bool>("KeepScreenOn", value);
            }
        }

        #endregion

        #region Cookbook Print Settings

        public static double CookbookPrintPageWidthInches
        {
            // From here the properties take their keys from CallerMemberName, so this one is
            // stored as "CookbookPrintPageWidthInches" with Cookbook.DefaultPageWidthInches as the
            // default. Width and height are stored independently of CookbookPrintPageOrientation,
            // so nothing here swaps them when the orientation changes.
            get { return GetAppSetting<double>(Cookbook.DefaultPageWidthInches); }
            set { SetAppSetting<double>(value); }
        }

        public static double CookbookPrintPageHeightInches
        {
            // The default comes from Cookbook.DefaultPageHeightInches. There is no check that
            // height and width form a sensible page.
            get { return GetAppSetting<double>(Cookbook.DefaultPageHeightInches); }
            set { SetAppSetting<double>(value); }
        }

        public static CookbookPageOrientation CookbookPrintPageOrientation
        {
            get { return GetEnumAppSetting<CookbookPageOrientation>(CookbookPageOrientation.Portrait); }
            // The int cast does not affect the key: CallerMemberName still reports
            // CookbookPrintPageOrientation, so the getter and setter share one key.
            set { SetEnumAppSetting<int>((int)value); }
        }

        public static CookbookPageMarginSize CookbookPrintPageMarginSize
        {
            get { return GetEnumAppSetting<CookbookPageMarginSize>(CookbookPageMarginSize.Medium); }
            // Defaults to Medium and is stored as the enum's number under the property's name.
            set { SetEnumAppSetting<int>((int)value); }
        }

        public static CookbookPhotoSize CookbookPrintPhotoSize
        {
            get { return GetEnumAppSetting<CookbookPhotoSize>(CookbookPhotoSize.Medium); }
            set { SetEnumAppSetting<int>((int)value); }
        }

        public static CookbookPhotoPosition CookbookPrintPhotoPosition
        {
            get { return GetEnumAppSetting<CookbookPhotoPosition>(CookbookPhotoPosition.Centre); }
            // Defaults to Centre. The photo position and photo size are separate keys.
            set { SetEnumAppSetting<int>((int)value); }
        }

        public static string CookbookPrintFont
        {
            // An empty string, not null, is what an unset font reads as, so callers test for
            // emptiness to tell that no font has been chosen.
            get { return GetAppSetting<string>(String.Empty); }
            set { SetAppSetting<string>(value); }
        }

        public static CookbookTextSize CookbookPrintTextSize
        {
            get { return GetEnumAppSetting<CookbookTextSize>(CookbookTextSize.Medium); }
            set { SetEnumAppSetting<int>((int)value); }
        }

        public static CookbookIngredientsDirectionsLayout CookbookPrintIngredientsDirectionsLayout
        {
            // Defaults to SideBySideIngredientsLeftAligned and is stored as a number like the
            // other cookbook enums.
            get { return GetEnumAppSetting<CookbookIngredientsDirectionsLayout>(CookbookIngredientsDirectionsLayout.SideBySideIngredientsLeftAligned); }
            set { SetEnumAppSetting<int>((int)value); }
        }

        public static CookbookIngredientsFontWeight CookbookPrintIngredientsFontWeight
        {
            // Defaults to Normal, stored under "CookbookPrintIngredientsFontWeight".
            get { return GetEnumAppSetting<CookbookIngredientsFontWeight>(CookbookIngredientsFontWeight.Normal); }
            set { SetEnumAppSetting<int>((int)value); }
        }

        public static int CookbookPrintTextColour
        {
            // Stored as a plain int with the default from Cookbook.DefaultTextColour. This class
            // does no conversion of the number.
            get { return GetAppSetting<int>(Cookbook.DefaultTextColour); }
            set { SetAppSetting<int>(value); }
        }

        public static int CookbookPrintSecondaryTextColour
        {
            // A separate key from CookbookPrintTextColour, with the default from
            // Cookbook.DefaultSecondaryTextColour.
            get { return GetAppSetting<int>(Cookbook.DefaultSecondaryTextColour); }
            set { SetAppSetting<int>(value); }
        }

        /// <summary>
        /// Should the recipe's courses be printed?
        /// </summary>
        public static bool CookbookPrintIncludeCourses
        {
            // Every cookbook Include flag defaults to true, so until one is changed every section
            // is printed. Each flag is its own key.
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should the recipe's categories be printed?
        /// </summary>
        public static bool CookbookPrintIncludeCategories
        {
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should the recipe's collections be printed?
        /// </summary>
        public static bool CookbookPrintIncludeCollections
        {
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should the recipe's source be printed?
        /// </summary>
        public static bool CookbookPrintIncludeSource
        {
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should the recipe's rating be printed?
        /// </summary>
        public static bool CookbookPrintIncludeRating
        {
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should the recipe's notes be printed?
        /// </summary>
        public static bool CookbookPrintIncludeNotes
        {
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should the recipe's nutritional information be printed?
        /// </summary>
        public static bool CookbookPrintIncludeNutrition
        {
            // Nutrition printing for cookbooks is a different key from RecipePrintIncludeNutrition
            // below.
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should the recipe's main photo be printed?
        /// </summary>
        public static bool CookbookPrintIncludeMainPhoto
        {
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should the recipe's additional photos be printed?
        /// </summary>
        public static bool CookbookPrintIncludeAdditionalPhotos
        {
            // Additional photos are controlled separately from the main photo flag above, so
            // either can be printed without the other.
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should a printed recipe include its notes?
        /// </summary>
        public static bool RecipePrintIncludeNotes
        {
            // RecipePrintIncludeNotes and CookbookPrintIncludeNotes are different keys, so
            // printing a single recipe and printing a cookbook keep separate choices.
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should a printed recipe include its nutrition?
        /// </summary>
        public static bool RecipePrintIncludeNutrition
        {
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        /// <summary>
        /// Should a printed recipe include its photos?
        /// </summary>
        public static bool RecipePrintIncludePhotos
        {
            // A single flag covers the photos of a printed recipe, unlike the cookbook settings,
            // which split the main photo from the additional ones.
            get { return GetAppSetting<bool>(true); }
            set { SetAppSetting<bool>(value); }
        }

        public static CookbookAddRecipeGroupType CookbookAddRecipeGroupType
        {
            // Defaults to Course, stored as the enum's number under the property's name.
            get { return GetEnumAppSetting<CookbookAddRecipeGroupType>(CookbookAddRecipeGroupType.Course); }
            set { SetEnumAppSetting<int>((int)value); }
        }

        #endregion

        #region Pro Upgrade App Settings

        /// <summary>
        /// Last date the Upgrade Dialog was shown.
        /// </summary>
        public static System.DateTime LastShownUpgradeDialogDateTime
        {
            // Called without a name, so the key is "LastShownUpgradeDialogDateTime". The MinValue
            // default makes an unset date compare as earlier than any real one.
            get { return GetDateTimeRoundTripAppSetting(System.DateTime.MinValue); }
            set { SetDateTimeRoundTripAppSetting(value); }
        }

        /// <summary>
        /// The initial date time from which further upgrade dialog prompt dates are computed.
        /// </summary>
        public static System.DateTime ShowUpgradeDialogInitialDateTime
        {
            // Stored separately from LastShownUpgradeDialogDateTime. Both default to
            // DateTime.MinValue, which callers can compare against to tell an unset value from a
            // recorded one.
            get { return GetDateTimeRoundTripAppSetting(System.DateTime.MinValue); }
            set { SetDateTimeRoundTripAppSetting(value); }
        }

        #endregion

        #region Analytics App Settings

        /// <summary>
        /// Local analytics data.
        /// </summary>
        public static string AnalyticsData
        {
            // Held as one string with an empty default. This class neither parses it nor limits
            // its length.
            get { return GetAppSetting<string>(string.Empty); }
            set { SetAppSetting<string>(value); }
        }

        #endregion

        #region Recently Searched App Settings

        public static string RecentSearches
        {
            // Uses an empty string as the default, under the key "RecentSearches". Any list format
            // inside the string is decided by the code that writes it.
            get { return GetAppSetting<string>(string.Empty); }
            set { SetAppSetting<string>(value); }
        }

        #endregion

        public static AlexaAccountLinkedStatus AlexaAccountLinkedStatus
        {
            get
            {
                // Defaults to the enum's Unknown member, so an unset value is distinguishable from
                // any status that has been recorded.
                return GetEnumAppSetting<AlexaAccountLinkedStatus>(AlexaAccountLinkedStatus.Unknown);
            }
            set
            {
                // Sits outside the regions but follows the same pattern: the key comes from the
                // property name and the enum is written as int.
                SetEnumAppSetting<int>((int)value);
            }
        }
    }
}
