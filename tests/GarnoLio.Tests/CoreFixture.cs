using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;
using Sqlite.Core;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Starts the app on the Android stand-in's device with its data in a new empty folder (a first
    /// run): the app's own Application class fills the ServiceLocator slots, initialises the database
    /// and brings its schema up to date. Three slots keep test values, because the app's own services
    /// need a shown page: the UI dispatcher (it runs work on the page's UI thread), and the message
    /// boxes and the upgrade offer (they open over the page), which stay empty as before. Tests of the core join the "Core" collection to share it, and so run
    /// one at a time.
    /// </summary>
    public class CoreFixture : IAsyncLifetime
    {
        public string DeviceFolder { get; } = Path.Combine(Path.GetTempPath(), "GarnoLioTests", Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The folder of the app's database on the device.
        /// </summary>
        public string DataFolder => Path.Combine(DeviceFolder, "databases");

        public IAppSettingsUtils Settings { get; private set; }

        public IApplication Application { get; private set; }

        /// <summary>
        /// IsFirstRun as InitializeDatabase left it at the start.
        /// </summary>
        public bool WasFirstRun { get; private set; }

        public Task InitializeAsync()
        {
            WasFirstRun = StartApp();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts the app (again) on the device folder, as a tap on its icon after the process ended;
        /// returns whether the app saw a first run.
        /// </summary>
        public bool StartApp()
        {
            // The device makes the first thread that starts an app its UI thread, with a context that
            // posts to the UI queue; the tests' own context stays on this thread.
            var context = SynchronizationContext.Current;
            Android.StandIn.Device.DataFolder = DeviceFolder;
            Android.StandIn.Device.StartApplication(typeof(App));
            SynchronizationContext.SetSynchronizationContext(context);
            App.WaitForAppInitializationToFinish();

            Settings = ServiceLocator.AppSettingsUtils;
            Application = App.Current;
            ServiceLocator.UIDispatcher = new InlineUIDispatcher();
            ServiceLocator.MessageBoxUtils = null;
            ServiceLocator.Licensing = null;
            return App.Current.AppCore.IsFirstRun;
        }

        public Task DisposeAsync()
        {
            Directory.Delete(DataFolder, true);
            return Task.CompletedTask;
        }
    }

    [CollectionDefinition("Core")]
    public class CoreCollection : ICollectionFixture<CoreFixture>
    {
    }

    /// <summary>
    /// Settings kept in memory, enums as their int value and dates in the round-trip format, as a
    /// platform's settings store keeps them.
    /// </summary>
    public class TestAppSettingsUtils : IAppSettingsUtils
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public T GetAppSetting<T>(string name, T defaultValue)
        {
            return values.TryGetValue(name, out var value) ? (T)value : defaultValue;
        }

        public void SetAppSetting<T>(string name, T value)
        {
            values[name] = value;
        }

        public T GetEnumAppSetting<T>(string name, T defaultValue)
        {
            return values.TryGetValue(name, out var value) ? (T)Enum.ToObject(typeof(T), Convert.ToInt32(value)) : defaultValue;
        }

        public void SetEnumAppSetting<T>(string name, T value)
        {
            values[name] = Convert.ToInt32(value);
        }

        public DateTime GetDateTimeRoundTripAppSetting(string name, DateTime defaultValue)
        {
            return values.TryGetValue(name, out var value)
                ? DateTime.Parse((string)value, null, System.Globalization.DateTimeStyles.RoundtripKind)
                : defaultValue;
        }

        public void SetDateTimeRoundTripAppSetting(string name, DateTime value)
        {
            values[name] = value.ToString("o");
        }
    }

    public class TestDatabaseFileUtils : IDatabaseFileUtils
    {
        public TestDatabaseFileUtils(string folder)
        {
            DatabasePathFolder = folder;
        }

        public string DatabasePathFolder { get; }

        public string DatabaseTempFolder => string.Empty;

        public Task<bool> FileExists(string path) => Task.FromResult(File.Exists(path));

        public Task EnsureFolderExists(string path)
        {
            Directory.CreateDirectory(path);
            return Task.CompletedTask;
        }

        public Task CopyFile(string fromPath, string toPath)
        {
            File.Copy(fromPath, toPath, true);
            return Task.CompletedTask;
        }

        public async Task<string> CreateTempFileFromStream(string tempfilename, Stream stream)
        {
            var path = Path.Combine(DatabasePathFolder, tempfilename);
            using (var file = File.Create(path))
            {
                await stream.CopyToAsync(file);
            }

            return path;
        }

        public Task DeleteTempFile(string tempfilename)
        {
            File.Delete(Path.Combine(DatabasePathFolder, tempfilename));
            return Task.CompletedTask;
        }
    }

    public class TestApplication : IApplication
    {
        public AppCore AppCore { get; } = new AppCore();

        IAppCore IApplication.AppCore => AppCore;

        public string AppOperatingSystem => "Android";

        public Version GetAppVersion() => new Version(1, 0);
    }

    /// <summary>
    /// Runs UI work at once on the calling thread.
    /// </summary>
    public class InlineUIDispatcher : IUIDispatcher
    {
        public Task InvokeOnUI(Action action)
        {
            action();
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// A device with no shopping list pinned to its home screen.
    /// </summary>
    public class NoTileUtils : ITileUtils
    {
        public bool IsShoppingListPinned(ShoppingList shoppingList) => false;

        public void UpdateTile(ShoppingList shoppingList)
        {
        }
    }
}
