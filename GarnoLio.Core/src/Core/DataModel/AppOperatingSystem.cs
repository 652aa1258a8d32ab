/*
 * Maps the platform code reported by ServiceLocator.Application to a display name, to the
 * localized name of the store account used for licensing, and to a desktop flag. Both switches
 * compare against the same string constants. Each returns an empty string for an unrecognised
 * code, so an unknown platform yields blank text instead of an exception.
 */
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public class AppOperatingSystem
    {
        /// <summary>
        /// These codes are matched exactly and case-sensitively against the reported platform, so
        /// "win10" would map to empty text.
        /// </summary>
        public const string Windows10 = "Win10";
        public const string Windows8 = "Win8";
        public const string WinPhone8 = "WP8";
        public const string Android = "Android";
        public const string iOS = "iOS";
        public const string macOS = "macOS";

        public static string AppOperatingSystemDescription
        {
            get
            {
                switch (ServiceLocator.Application.AppOperatingSystem)
                {
                    case Windows10:
                        return "Windows 10/11";
                    case Windows8:
                        return "Windows 10/8.1";
                    case WinPhone8:
                        return "Windows Phone 8";
                    case Android:
                        return "Android";
                    case iOS:
                        return "iOS";
                    case macOS:
                        return "Mac";
                    default:
                        return string.Empty;
                }
            }
        }

        public static string AppOperatingSystemAppStoreAccountDescription
        {
            get
            {
                switch (ServiceLocator.Application.AppOperatingSystem)
                {
                    case Windows10:
                        // All three Windows codes share the Microsoft account text, and iOS and
                        // macOS share the Apple ID text.
                        return AppResources.Licensing_app_store_account_description_Microsoft_account;
                    case Windows8:
                        return AppResources.Licensing_app_store_account_description_Microsoft_account;
                    case WinPhone8:
                        return AppResources.Licensing_app_store_account_description_Microsoft_account;
                    case Android:
                        return AppResources.Licensing_app_store_account_description_Google_Play_account;
                    case iOS:
                        return AppResources.Licensing_app_store_account_description_Apple_ID;
                    case macOS:
                        return AppResources.Licensing_app_store_account_description_Apple_ID;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// True only for Win10 and macOS, while Win8, WP8, Android, iOS and unknown codes count as
        /// non-desktop.
        /// </summary>
        public static bool IsDesktop
        {
            get
            {
                return ServiceLocator.Application.AppOperatingSystem == Windows10 ||
                    ServiceLocator.Application.AppOperatingSystem == macOS;
            }
        }
    }
}
