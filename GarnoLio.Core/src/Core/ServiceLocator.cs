/*
 * Process-wide registry of service implementations held in static settable properties. Startup
 * code assigns them, and other code reads them from anywhere. Nothing checks them, so a property
 * that was never assigned reads as null.
 */
using GarnoLio.Core.ServiceInterface;
using Sqlite.Core;

namespace GarnoLio.Core
{
    public class ServiceLocator
    {
        public static IApplication Application { get; set; }

        public static IUIDispatcher UIDispatcher { get; set; }

        public static ILicensing Licensing { get; set; }

        public static IAppSettingsUtils AppSettingsUtils { get; set; }

        public static IImageUtils ImageUtils { get; set; }
        public static IDatabaseFileUtils DatabaseFileUtils { get; set; }

        public static ISQLiteConnectionFactory SQLiteConnectionFactory { get; set; }
        public static string DatabasePath { get; set; }
        public static ITimerFactory TimerFactory { get; set; }

        public static IEncryption Encryption { get; set; }
        public static ITileUtils TileUtils { get; set; }

        public static INetworkUtils NetworkUtils { get; set; }

        public static IRecipeFormatting RecipeFormatting { get; set; }

        public static IMessageBoxUtils MessageBoxUtils { get; set; }

        public static ILocalizationUtils LocalizationUtils { get; set; }
    }
}
