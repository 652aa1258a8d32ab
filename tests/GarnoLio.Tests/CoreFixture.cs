using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;
using Sqlite.Core;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Starts the core as the app does: fills the platform's ServiceLocator slots, then
    /// initialises the database in a new empty folder (a first run) and brings its schema up to
    /// date. Tests of the core join the "Core" collection to share it, and so run one at a time.
    /// </summary>
    public class CoreFixture : IAsyncLifetime
    {
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "GarnoLioTests", Guid.NewGuid().ToString("N"));

        public TestAppSettingsUtils Settings { get; } = new TestAppSettingsUtils();

        public TestApplication Application { get; } = new TestApplication();

        /// <summary>
        /// IsFirstRun as InitializeDatabase left it at the start.
        /// </summary>
        public bool WasFirstRun { get; private set; }

        public async Task InitializeAsync()
        {
            ServiceLocator.AppSettingsUtils = Settings;
            ServiceLocator.DatabaseFileUtils = new TestDatabaseFileUtils(DataFolder);
            ServiceLocator.SQLiteConnectionFactory = new SQLiteConnectionFactory();
            ServiceLocator.Application = Application;
            ServiceLocator.UIDispatcher = new InlineUIDispatcher();
            ServiceLocator.TileUtils = new NoTileUtils();

            await Application.AppCore.InitializeDatabase();
            WasFirstRun = Application.AppCore.IsFirstRun;
            await Application.AppCore.EnsureDatabaseSchemaUpToDate();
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
