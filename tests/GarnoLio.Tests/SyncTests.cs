/*
 * Runs the core's sync, account and scan clients against GarnoLioServer, which each test starts on
 * its own loopback port. A device is a separate database folder with its own settings and
 * application object. UseDevice swaps the ServiceLocator entries and
 * DatabaseManager.DatabaseFolder, so one test can act as several devices in turn, one at a time.
 * SyncNow starts a full sync and waits for SyncManager's status message to appear and then clear.
 * Dispose stops the servers and points the core back at the fixture's folder and settings. It then
 * clears the cached RecipeCollection and deletes the device folders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarnoLio.Core;
using GarnoLio.Core.Database;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.ServiceInterface;
using GarnoLio.Core.Sync;
using GarnoLioService;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The sync, account, scan and extract calls of the core against the replacement of the web
    /// service (stubs/GarnoLioService), started by each test on a free loopback port. A device is
    /// a database folder with its own settings; the tests switch the core between devices.
    /// </summary>
    [Collection("Core")]
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// The synced item is saved into the list with this fixed id, and the test creates no list
        /// of its own.
        /// </summary>
        private const string DefaultShoppingListId = "838a5c76-f650-495d-b270-11a80478f177";

        private readonly CoreFixture fixture;
        /// <summary>
        /// StartService adds each server here, and Dispose stops them.
        /// </summary>
        private readonly List<GarnoLioServer> servers = new List<GarnoLioServer>();
        /// <summary>
        /// NewDevice adds each device here, and Dispose deletes their folders.
        /// </summary>
        private readonly List<Device> devices = new List<Device>();

        public SyncTests(CoreFixture fixture)
        {
            this.fixture = fixture;
            // These services are the same for every device; the services that differ between
            // devices are set in UseDevice.
            ServiceLocator.Encryption = new TestEncryption();
            ServiceLocator.NetworkUtils = new ConnectedNetworkUtils();
            ServiceLocator.MessageBoxUtils = new RecordingMessageBoxUtils();
        }

        public void Dispose()
        {
            foreach (var server in servers)
            {
                server.Dispose();
            }

            // The same four entries UseDevice sets are put back to the fixture's values, so later
            // tests in the "Core" collection see the shared database.
            ServiceLocator.AppSettingsUtils = fixture.Settings;
            ServiceLocator.Application = fixture.Application;
            ServiceLocator.DatabaseFileUtils = new TestDatabaseFileUtils(fixture.DataFolder);
            DatabaseManager.DatabaseFolder = fixture.DataFolder;
            // RecipeCollection holds the recipes of the device it was loaded on: it loads again from the fixture's.
            typeof(RecipeCollection).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            foreach (var device in devices)
            {
                Directory.Delete(device.Folder, true);
            }
        }

        [Fact]
        public async Task TwoDevicesOfOneAccountSyncARecipeAShoppingListItemAndAMealWithItsNotesBothWaysAndADeletion()
        {
            // An hour-long token lifetime keeps token renewal out of this test.
            StartService(TimeSpan.FromHours(1));
            var deviceA = await NewDevice();
            var deviceB = await NewDevice();

            UseDevice(deviceA);
            var registration = await AccountDetails.Instance.Register("cook@example.com", "secret1", "secret1", CancellationToken.None);
            Assert.Empty(registration.GetErrors());
            // Sync is off while the recipe, item and meal are made; SyncNow turns it back on.
            SyncManager.Instance.DisableSync(false);
            var recipe = new Recipe { Title = "Lemon Pancakes", Ingredients = "2 eggs\n1 lemon", Directions = "Whisk and fry." };
            await recipe.AddUpdateRecipe();
            var item = new ShoppingListItem { ShoppingListId = DefaultShoppingListId, Name = "Lemons" };
            await item.SaveChanges();
            // The meal carries notes so the test can check that they sync along with it.
            var meal = new Meal { MealDate = DateTime.Today, MealTypeName = "Dinner", Title = "Lemon Pancakes", Scale = "1", Notes = "Zest first" };
            await Meal.AddMeals(new[] { meal });
            await SyncNow();

            UseDevice(deviceB);
            var signIn = await AccountDetails.Instance.SignIn("cook@example.com", "secret1", CancellationToken.None);
            Assert.Null(signIn.error);
            SyncManager.Instance.DisableSync(false);
            var recipesUpdated = 0;
            // The handler is removed right after the sync, so only updates caused by the pull are
            // counted.
            Action onRecipesUpdated = () => recipesUpdated++;
            RecipeCollection.Instance.CollectionUpdatedEvent += onRecipesUpdated;
            await SyncNow();
            RecipeCollection.Instance.CollectionUpdatedEvent -= onRecipesUpdated;
            // The recipe arrives on B under the id A gave it.
            Assert.Equal("Lemon Pancakes", new RecipeRepository().GetById(recipe.Id).Title);
            // Both devices' sample recipes are the same recipes: B keeps one copy of each beside A's.
            Assert.Equal(RecipeInitialData.SampleRecipes().Count + 1, new RecipeRepository().GetAllExceptDeleted().Count);
            Assert.True(recipesUpdated > 0);
            Assert.Equal("Lemons", new ShoppingListItemRepository().GetById(item.Id).Name);
            Assert.Equal("Dinner", new MealRepository().GetById(meal.Id).MealTypeName);
            Assert.Equal("Zest first", new MealRepository().GetById(meal.Id).Notes);

            // Device B changes the recipe, checks the item and deletes the meal.
            SyncManager.Instance.DisableSync(false);
            var recipeOnB = new RecipeRepository().GetById(recipe.Id);
            recipeOnB.Title = "Lemon Ricotta Pancakes";
            await recipeOnB.AddUpdateRecipe();
            var itemOnB = new ShoppingListItemRepository().GetById(item.Id);
            itemOnB.IsChecked = true;
            await itemOnB.SaveChanges();
            // The deletion happens on B only; A learns of it through the next two syncs.
            await new MealRepository().GetById(meal.Id).DeleteMeal();
            await SyncNow();
            Assert.Null(new MealRepository().GetById(meal.Id));

            UseDevice(deviceA);
            SyncManager.Instance.DisableSync(false);
            await SyncNow();
            Assert.Equal("Lemon Ricotta Pancakes", new RecipeRepository().GetById(recipe.Id).Title);
            Assert.True(new ShoppingListItemRepository().GetById(item.Id).IsChecked);
            Assert.Null(new MealRepository().GetById(meal.Id));
            // After the pull, A has no changes left to send.
            Assert.Empty(new RecipeRepository().GetAllDirty());

            // Each device keeps its own sign-in in its own settings, so each one is signed out.
            AccountDetails.Instance.SignOut();
            UseDevice(deviceB);
            AccountDetails.Instance.SignOut();
        }

        [Fact]
        public async Task AnExpiredTokenIsRenewedBySigningInAgainOnce()
        {
            // Tokens last 2 seconds here, so a 2.5 second wait leaves the stored token expired.
            StartService(TimeSpan.FromSeconds(2));
            var deviceA = await NewDevice();
            var deviceB = await NewDevice();
            // The same request, which asks only for a recipe sync, is used for both syncs below.
            var recipeSync = new SyncQueueItem { RecipeSyncRequested = true };

            UseDevice(deviceA);
            await AccountDetails.Instance.Register("baker@example.com", "secret1", "secret1", CancellationToken.None);
            var expiredToken = AccountDetails.Instance.BearerToken;
            await Task.Delay(TimeSpan.FromSeconds(2.5));
            // The expired token is refused, and the client signs in again with the stored details
            // and gets a new token.
            await new SyncClient().Sync(recipeSync, CancellationToken.None);
            Assert.NotEqual(expiredToken, AccountDetails.Instance.BearerToken);

            // Device B changes the password, so device A's stored one no longer signs in: the one
            // retry fails and the sync with it.
            UseDevice(deviceB);
            await AccountDetails.Instance.SignIn("baker@example.com", "secret1", CancellationToken.None);
            // The change is made on B, so A's stored password goes stale.
            var change = await AccountDetails.Instance.ChangePassword("secret1", "secret2", "secret2", CancellationToken.None);
            Assert.Empty(change.GetErrors());
            AccountDetails.Instance.SignOut();

            UseDevice(deviceA);
            // A's renewed token also expires, so the sync must sign in again, this time with the
            // old password.
            await Task.Delay(TimeSpan.FromSeconds(2.5));
            // The single retry fails, and the sync ends with AuthorizationException instead of
            // retrying again.
            await Assert.ThrowsAsync<AuthorizationException>(() => new SyncClient().Sync(recipeSync, CancellationToken.None));
            AccountDetails.Instance.SignOut();
        }

        [Fact]
        public async Task RegisteringTwiceOrWithUnmatchedPasswordsGivesTheServicesErrors()
        {
            StartService(TimeSpan.FromHours(1));
            UseDevice(await NewDevice());

            Assert.Empty((await AccountDetails.Instance.Register("twice@example.com", "secret1", "secret1", CancellationToken.None)).GetErrors());
            AccountDetails.Instance.SignOut();
            // A second registration of the same address gives exactly one error.
            Assert.Single((await AccountDetails.Instance.Register("twice@example.com", "secret1", "secret1", CancellationToken.None)).GetErrors());
            // Passwords that do not match give exactly one error.
            Assert.Single((await AccountDetails.Instance.Register("other@example.com", "secret1", "secret9", CancellationToken.None)).GetErrors());
            // The failed registrations leave the device signed out.
            Assert.False(AccountDetails.Instance.IsSignedIn);
            // A wrong password gets the OAuth 2.0 error code invalid_grant.
            Assert.Equal("invalid_grant", (await AccountDetails.Instance.SignIn("twice@example.com", "wrong1", CancellationToken.None)).error);
        }

        [Fact]
        public async Task TextIsExtractedIntoARecipe()
        {
            StartService(TimeSpan.FromHours(1));
            // The text has a title, a serving line, two times, an ingredient list and numbered
            // steps to pull apart.
            var request = new ScanExtractRecipeFromPlainTextRequest
            {
                Text = "Banana Bread\nServes 8\nPrep time: 15 mins\nCook time: 1 hr 5 min\nIngredients\n- 3 bananas\n- 250g flour\nMethod\n1. Mash the bananas.\n2. Bake for an hour.",
                Recipe = new ScannedRecipe { Notes = "From Gran" }
            };

            var response = await new ScanClient().ExtractRecipeFromPlainText(request, CancellationToken.None);

            Assert.Equal("Banana Bread", response.ScannedRecipe.Title);
            Assert.Equal("8", response.ScannedRecipe.ServingSize);
            Assert.Equal(15, response.ScannedRecipe.PreparationTime);
            // 1 hr 5 min = 60 + 5 = 65 minutes.
            Assert.Equal(65, response.ScannedRecipe.CookingTime);
            // The list dashes are removed, and the lines are joined with \n.
            Assert.Equal("3 bananas\n250g flour", response.ScannedRecipe.Ingredients);
            // The step numbers are removed from the directions.
            Assert.Equal("Mash the bananas.\nBake for an hour.", response.ScannedRecipe.Directions);
            // The notes sent with the request are merged into the combined recipe, next to the
            // title from the text.
            Assert.Equal("From Gran", response.CombinedRecipe.Notes);
            Assert.Equal("Banana Bread", response.CombinedRecipe.Title);
        }

        [TesseractFact]
        public async Task APhotoOfPrintedTextIsScanned()
        {
            StartService(TimeSpan.FromHours(1));
            UseDevice(await NewDevice());
            await AccountDetails.Instance.Register("scanner@example.com", "secret1", "secret1", CancellationToken.None);
            var client = new ScanClient();

            // The scan returns the recognized text and a ScanId, and extraction works from that id
            // instead of the photo.
            var scan = await client.Scan(new ScanRequest { Photos = new List<byte[]> { ReadPhoto() } }, CancellationToken.None);
            var extracted = await client.ExtractRecipe(new ScanExtractRecipeRequest { ScanId = scan.ScanId }, CancellationToken.None);

            Assert.Contains("Lemon Pancakes", scan.Text);
            Assert.Equal("Lemon Pancakes", extracted.ScannedRecipe.Title);
            Assert.Equal("2 eggs\n1 cup flour\n1 lemon", extracted.ScannedRecipe.Ingredients);
            Assert.Equal("Whisk the eggs with the flour.\nFry in a hot pan.", extracted.ScannedRecipe.Directions);
            AccountDetails.Instance.SignOut();
        }

        private void StartService(TimeSpan tokenLifetime)
        {
            // Port 0 makes the OS pick a free port; the listener is stopped again so the server
            // can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // Batches of 50 server items: a first sync of the default data takes several rounds.
            var server = new GarnoLioServer(new ServiceOptions { Port = port, TokenLifetime = tokenLifetime, BatchSize = 50 });
            server.Start();
            servers.Add(server);
            // Every client in the core uses this static address, so the server started last is the
            // one in use.
            WebServiceClient.BaseAddress = server.BaseAddress;
        }

        /// <summary>
        /// Kept in memory where the machine offers it (/dev/shm): a sync writes each item in a
        /// transaction of its own.
        /// </summary>
        private sealed class Device
        {
            /// <summary>
            /// The "N" format gives 32 hex digits without dashes, so each device gets a new folder
            /// under GarnoLioTests.
            /// </summary>
            public string Folder { get; } = Path.Combine(Directory.Exists("/dev/shm") ? "/dev/shm" : Path.GetTempPath(), "GarnoLioTests", Guid.NewGuid().ToString("N"));
            public TestAppSettingsUtils Settings { get; } = new TestAppSettingsUtils();
            public TestApplication Application { get; } = new TestApplication();
        }

        /// <summary>
        /// A device started for the first time: a new database with its default data.
        /// </summary>
        private async Task<Device> NewDevice()
        {
            // The device is listed before its database is set up, so Dispose removes its folder
            // even if setup throws.
            var device = new Device();
            devices.Add(device);
            // UseDevice comes first, so the core's services and database folder point at this
            // device while the database is built.
            UseDevice(device);
            await device.Application.AppCore.InitializeDatabase();
            await device.Application.AppCore.EnsureDatabaseSchemaUpToDate();
            return device;
        }

        /// <summary>
        /// These four static entries are what separates one device from another; everything else in
        /// the core is shared.
        /// </summary>
        private static void UseDevice(Device device)
        {
            ServiceLocator.AppSettingsUtils = device.Settings;
            ServiceLocator.Application = device.Application;
            ServiceLocator.DatabaseFileUtils = new TestDatabaseFileUtils(device.Folder);
            DatabaseManager.DatabaseFolder = device.Folder;
        }

        /// <summary>
        /// Queues a sync of everything, turns sync back on (the caller turned it off while it made
        /// its changes) and waits until SyncManager has run it.
        /// </summary>
        private static async Task SyncNow()
        {
            // With continuations run asynchronously, the awaiting test does not resume inside
            // SyncManager's event raise.
            var finished = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            bool started = false;
            // A sync shows a status message while it runs. The handler marks the sync as started
            // when a message appears and completes when the message goes back to null, so a null
            // seen before the start does not count.
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (e.PropertyName == nameof(SyncManager.SyncStatusMessage))
                {
                    started |= SyncManager.Instance.SyncStatusMessage != null;
                    if (started && SyncManager.Instance.SyncStatusMessage == null)
                    {
                        finished.TrySetResult(true);
                    }
                }
            };

            // The handler is attached before the sync is queued, so the first status change cannot
            // be missed.
            SyncManager.Instance.PropertyChanged += handler;
            try
            {
                SyncManager.Instance.QueueAllSync(true);
                SyncManager.Instance.EnableSync();
                // WaitAsync throws TimeoutException if the sync has not finished within 60
                // seconds.
                await finished.Task.WaitAsync(TimeSpan.FromSeconds(60));
            }
            finally
            {
                // The handler is removed even on timeout, so it does not fire during later syncs.
                SyncManager.Instance.PropertyChanged -= handler;
            }
        }

        private static byte[] ReadPhoto()
        {
            // The resource name is the assembly's default namespace, then the folder, then the
            // file name.
            using (var stream = typeof(SyncTests).Assembly.GetManifestResourceStream("GarnoLio.Tests.Resources.PrintedRecipe.png"))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }

    /// <summary>
    /// A test that needs Debian's tesseract-ocr; skipped where it is not installed.
    /// </summary>
    public class TesseractFactAttribute : FactAttribute
    {
        public TesseractFactAttribute()
        {
            // This is checked each time the attribute is constructed, and a set Skip makes xUnit
            // report the test as skipped.
            if (!TextRecognizer.IsAvailable)
            {
                Skip = "tesseract is not installed (apt-get install tesseract-ocr)";
            }
        }
    }

    /// <summary>
    /// The app's AES encryption of the stored account details, with a key of its own.
    /// </summary>
    public class TestEncryption : IEncryption
    {
        /// <summary>
        /// The 32-byte key, which means AES-256, is drawn once per process, so data encrypted in
        /// one test run cannot be decrypted in another.
        /// </summary>
        private static readonly byte[] Key = RandomNumberGenerator.GetBytes(32);

        public Task<byte[]> EncryptMessage(string message)
        {
            // Null or empty text is stored as null instead of a ciphertext.
            if (string.IsNullOrEmpty(message))
            {
                return Task.FromResult<byte[]>(null);
            }

            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                // EncryptCbc pads with PKCS7, so the output length is rounded up to a multiple of
                // 16 bytes.
                return Task.FromResult(aes.EncryptCbc(Encoding.UTF8.GetBytes(message), new byte[16]));
            }
        }

        public Task<string> DecryptMessage(byte[] bytes)
        {
            if (bytes == null)
            {
                // Null decrypts to an empty string, so an empty message comes back as empty after
                // the round trip.
                return Task.FromResult(string.Empty);
            }

            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                return Task.FromResult(Encoding.UTF8.GetString(aes.DecryptCbc(bytes, new byte[16])));
            }
        }

        public byte[] CalculateSHA1Hash(byte[] buffer1, byte[] buffer2)
        {
            // The hash covers buffer1 followed by buffer2.
            return SHA1.HashData(buffer1.Concat(buffer2).ToArray());
        }
    }

    public class ConnectedNetworkUtils : INetworkUtils
    {
        /// <summary>
        /// The network is reported as available on every call.
        /// </summary>
        public bool IsInternetConnectionAvailable() => true;
    }

    /// <summary>
    /// Keeps the messages shown instead of showing them.
    /// </summary>
    public class RecordingMessageBoxUtils : IMessageBoxUtils
    {
        /// <summary>
        /// The list grows with each message for as long as the object lives.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public Task ShowMessageBox(object context, string message, string caption)
        {
            Messages.Add(message);
            // The message is recorded, and the already completed task lets the caller go on at
            // once.
            return Task.CompletedTask;
        }
    }
}
