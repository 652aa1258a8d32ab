using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Support.Design.Widget;
using Android.Widget;
using GarnoLio.Core;
using GarnoLio.Core.Sync;
using GarnoLio.Pages;
using GarnoLioService;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Base of the page tests that start the app on the device from its MainLauncher to the home page,
    /// with the app's own dispatcher, message boxes and licensing in their slots; the helpers drive
    /// the device as a user would.
    /// </summary>
    public abstract class DevicePageTests : IDisposable
    {
        private readonly string previousServiceAddress = WebServiceClient.BaseAddress;

        protected DevicePageTests(CoreFixture fixture)
        {
            // The test's thread runs the device's UI queue, so awaited work comes back to it.
            Looper.PrepareMainLooper();
            fixture.StartApp();
            ServiceLocator.UIDispatcher = new GarnoLio.Common.UIDispatcher();
            ServiceLocator.MessageBoxUtils = new GarnoLio.Common.MessageBoxUtils();
            ServiceLocator.Licensing = DataModel.Licensing.Instance;
            var launcher = Device.MainLauncher(typeof(App).Assembly);
            Device.StartActivity(new Intent(Application.Context, launcher).SetAction("android.intent.action.MAIN"), null, -1);
            WaitFor(() => Device.TopActivity is HomePage);
        }

        public void Dispose()
        {
            foreach (var activity in Device.Activities.ToList())
            {
                activity.Finish();
            }
            Device.Windows.Clear();
            Device.RunUntilIdle(50);
            // A sync that signing in started runs on after the test; it ends here, so that it does
            // not change the data of the next test.
            var sync = typeof(SyncManager).GetField("runningSyncQueueItem", BindingFlags.NonPublic | BindingFlags.Instance);
            var queued = typeof(SyncManager).GetField("pendingSyncQueueItem", BindingFlags.NonPublic | BindingFlags.Instance);
            WaitFor(() => sync.GetValue(SyncManager.Instance) == null && queued.GetValue(SyncManager.Instance) == null);
            ServiceLocator.UIDispatcher = new InlineUIDispatcher();
            ServiceLocator.MessageBoxUtils = null;
            ServiceLocator.Licensing = null;
            WebServiceClient.BaseAddress = previousServiceAddress;
            SetPro(false);
        }

        /// <summary>
        /// The tests of the collection store more recipes than the free version holds, so a test
        /// that saves one more has the upgrade bought, through the store stand-in's test call.
        /// </summary>
        protected internal static void SetPro(bool isPro)
        {
            Purchases.BillingClient.GrantPurchaseForTest("garnolio_pro_upgrade", isPro);
            DataModel.Licensing.Instance.PromptToUpgrade(null).GetAwaiter().GetResult();
        }

        protected internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts the web service's replacement on a free port of this machine and points the app at it.
        /// </summary>
        protected static GarnoLioServer StartService(ServiceOptions options)
        {
            options.Port = FreePort();
            var server = new GarnoLioServer(options);
            server.Start();
            WebServiceClient.BaseAddress = server.BaseAddress;
            return server;
        }

        protected static string Text(int id)
        {
            return ((TextView)Device.TopActivity.FindViewById(id)).Text;
        }

        protected static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(30);
            Device.RunUntilIdle(50);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, "timed out on " + Device.TopActivity + " " + Device.TopWindow);
                Device.RunUntilIdle(50);
            }
        }

        protected static void BottomBar(int itemId)
        {
            Device.TopActivity.FindViewById<BottomNavigationView>(Resource.Id.bottomNavigationView).SelectedItemId = itemId;
            Device.RunUntilIdle(50);
        }

        protected static void Tap(int id)
        {
            var view = Device.TopWindow != null ? Device.TopWindow.FindViewById(id) : null;
            (view ?? Device.TopActivity.FindViewById(id)).PerformClick();
            Device.RunUntilIdle(50);
        }

        protected static void Type(int id, string text)
        {
            ((TextView)Device.TopActivity.FindViewById(id)).Text = text;
        }

        protected static void Row(int id, int position)
        {
            ((AdapterView)Device.TopActivity.FindViewById(id)).PerformItemClick(null, position, position);
            Device.RunUntilIdle(50);
        }

        protected static void Menu(int id)
        {
            var activity = Device.TopActivity;
            activity.OnOptionsItemSelected(activity.OptionsMenu.FindItem(id));
            Device.RunUntilIdle(50);
        }

        protected static void PressPositive()
        {
            ((AlertDialog)Device.TopWindow).GetButton((int)DialogButtonType.Positive).PerformClick();
            Device.RunUntilIdle(50);
        }

        protected static void Back()
        {
            Device.Back();
            Device.RunUntilIdle(50);
        }
    }
}
