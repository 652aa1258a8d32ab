using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Support.Design.Widget;
using Android.Widget;
using GarnoLio.Core;
using GarnoLio.Pages;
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
            ServiceLocator.UIDispatcher = new InlineUIDispatcher();
            ServiceLocator.MessageBoxUtils = null;
            ServiceLocator.Licensing = null;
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
