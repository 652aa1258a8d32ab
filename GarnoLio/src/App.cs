using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;
using GarnoLio.Core.Sync;
using GarnoLio.Database;
using GarnoLio.DataModel;
using Localization.Core;
using Sqlite.Core;

namespace GarnoLio
{
    /// <summary>
    /// The Android application: fills the core's ServiceLocator slots with the app's own services,
    /// then initialises the database on a background thread. Pages wait for that in their OnCreate
    /// through WaitForAppInitializationToFinish.
    /// </summary>
    [Application]
    public class App : Application, IApplication
    {
        private static readonly ManualResetEventSlim initializationFinished = new ManualResetEventSlim(false);
        private static Exception initializationException;

        private int resumedActivityCount;

        public App(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public static App Current { get; private set; }

        public AppCore AppCore { get; } = new AppCore();

        IAppCore IApplication.AppCore => AppCore;

        public string AppOperatingSystem => Core.DataModel.AppOperatingSystem.Android;

        public string AppName => AppResources.App_Name;

        /// <summary>
        /// The most memory the runtime lets the app's heap grow to.
        /// </summary>
        public long MaxHeapSizeBytes => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;

        /// <summary>
        /// True while one of the app's activities is in the foreground.
        /// </summary>
        public bool IsInForeground => resumedActivityCount > 0;

        public Version GetAppVersion()
        {
            return typeof(App).Assembly.GetName().Version;
        }

        public override void OnCreate()
        {
            base.OnCreate();

            Current = this;
            initializationFinished.Reset();
            initializationException = null;

            RegisterServices();

            // The language chosen on LanguageSettingsPage; with none stored the UI culture's stays.
            LocalizationCore.Instance.Language = LocalizationCore.Instance.Languages.Find(l => l.Code == AppSettings.LanguageCode);

            Task.Run(InitializeAsync);
        }

        /// <summary>
        /// Blocks until the database is ready; a failed initialisation is thrown here, to the page
        /// that was waiting for it.
        /// </summary>
        public static void WaitForAppInitializationToFinish()
        {
            initializationFinished.Wait();

            if (initializationException != null)
            {
                throw new InvalidOperationException("The app failed to initialise.", initializationException);
            }
        }

        public void ActivityResumed()
        {
            Interlocked.Increment(ref resumedActivityCount);
        }

        public void ActivityPaused()
        {
            Interlocked.Decrement(ref resumedActivityCount);
        }

        /// <summary>
        /// A connection became available: changes made while offline are synced.
        /// </summary>
        public void OnNetworkInformation_NetworkStatusChanged()
        {
            SyncManager.Instance.QueueAllSync(false);
        }

        private void RegisterServices()
        {
            ServiceLocator.Application = this;
            ServiceLocator.AppSettingsUtils = new AppSettingsUtils(this);
            ServiceLocator.UIDispatcher = new UIDispatcher();
            ServiceLocator.Licensing = Licensing.Instance;
            ServiceLocator.ImageUtils = new ImageUtils();
            ServiceLocator.DatabaseFileUtils = new DatabaseFileUtils();
            ServiceLocator.SQLiteConnectionFactory = new SQLiteConnectionFactory();
            ServiceLocator.TimerFactory = new TimerFactory();
            ServiceLocator.Encryption = new Encryption();
            ServiceLocator.TileUtils = new TileUtils();
            ServiceLocator.NetworkUtils = new NetworkUtils();
            ServiceLocator.RecipeFormatting = new RecipeFormatting();
            ServiceLocator.MessageBoxUtils = new MessageBoxUtils();
            ServiceLocator.LocalizationUtils = new LocalizationUtils();
        }

        private async Task InitializeAsync()
        {
            try
            {
                ServiceLocator.DatabasePath = Core.Database.DatabaseManager.DatabasePath;

                AppCore.CheckAppVersionNo();
                await AppCore.InitializeDatabase();
                await AppCore.EnsureDatabaseSchemaUpToDate();
                AppCore.IsInitialized = true;
            }
            catch (Exception ex)
            {
                initializationException = ex;
            }
            finally
            {
                initializationFinished.Set();
            }
        }
    }
}
