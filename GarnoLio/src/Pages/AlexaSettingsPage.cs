/*
 * An activity that shows whether the account is linked to the Alexa skill and lets the user choose
 * which externally stored shopping lists sync. The connection is not checked directly but
 * inferred: the user must be signed in and at least one external list must exist. OnStart
 * subscribes to shopping-list and sign-in events and queues a sync, and OnStop removes those
 * subscriptions. Each event reloads the lists and switches between the connected and not-connected
 * panels. Connect and disconnect both show a message and then open the skill URL in a browser;
 * connect first checks licensing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using GarnoLio.Core;
using Android.Net;
using GarnoLio.Core.Sync;
using GarnoLio.Common;

namespace GarnoLio.Pages
{
    [Activity]
    public class AlexaSettingsPage : BasePage
    {
        ListView lvwShoppingLists;
        AlexaListAdapter alexaListAdapter;

        public List<ShoppingList> ShoppingLists { get; set; }
        /// <summary>
        /// For example, a signed-in user with no external lists counts as not connected and sees
        /// the connect panel.
        /// </summary>
        public bool IsConnectedToAlexa => ShoppingLists != null && ShoppingLists.Any() && AccountDetails.Instance.IsSignedIn;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AlexaSettingsPage);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = Localization.Core.AppResources.App_Amazon_Alexa;

            // Lists must be loaded before the adapter is built, because the adapter takes
            // ShoppingLists directly.
            SetShoppingLists();

            FindViewById<TextView>(Resource.Id.lblEnable).Text = Localization.Core.AppResources.Alexa_Enable_the_Amazon_Alexa_GarnoLio_skill;
            ((TextView)FindViewById<Button>(Resource.Id.btnConnectToAlexa)).Text = Localization.Core.AppResources.Alexa_Connect_to_Amazon_Alexa;
            FindViewById<TextView>(Resource.Id.lblIsConnectedToAlexa).Text = Localization.Core.AppResources.Alexa_Your_GarnoLio_account_is_connected_to_the_Amazon_Alexa_GarnoLio_skill;
            ((TextView)FindViewById<Button>(Resource.Id.btnDisconnectFromAlexa)).Text = Localization.Core.AppResources.Alexa_Disconnect_from_Amazon_Alexa;
            FindViewById<TextView>(Resource.Id.lblSelectLists).Text = Localization.Core.AppResources.Alexa_Select_which_Alexa_lists_to_sync_to_GarnoLio;

            FindViewById<Button>(Resource.Id.btnConnectToAlexa).Click += ConnectToAlexa_Click;
            FindViewById<Button>(Resource.Id.btnDisconnectFromAlexa).Click += DisconnectFromAlexa_Click;

            lvwShoppingLists = FindViewById<ListView>(Resource.Id.lvwShoppingLists);

            // The adapter calls isSyncedToExternalListChanged when the user toggles a list's sync
            // setting.
            alexaListAdapter = new AlexaListAdapter(this, ShoppingLists, isSyncedToExternalListChanged);
            lvwShoppingLists.Adapter = alexaListAdapter;
        }

        /// <summary>
        /// Subscriptions are added here and removed in OnStop, so the handlers only run while the
        /// page is visible and are never attached twice.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            ShoppingListCollection.Instance.CollectionUpdatedEvent += OnShoppingListCollectionUpdated;
            AccountDetails.Instance.SignedInChangedEvent += OnSignedInChanged;
            SyncManager.Instance.QueueShoppingListSync();
            SyncNotificationManager.Instance.StartWaitingForSyncNotification();
        }

        protected override void OnStop()
        {
            base.OnStop();
            ShoppingListCollection.Instance.CollectionUpdatedEvent -= OnShoppingListCollectionUpdated;
            AccountDetails.Instance.SignedInChangedEvent -= OnSignedInChanged;

            SyncNotificationManager.Instance.StopWaitingForSyncNotification();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Recomputes the panels on every return to the page, picking up changes made while it
            // was away.
            SetState();
        }

        private async void OnShoppingListCollectionUpdated()
        {
            // Runs the reload through the UI dispatcher because it touches views and the adapter.
            await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
            {
                SetShoppingLists();
                alexaListAdapter.UpdateDataSet(ShoppingLists);
                SetState();
            });
        }

        private void OnSignedInChanged()
        {
            SetState();
        }

        private void SetState()
        {
            // The two panels are mutually exclusive: exactly one is visible, depending on
            // IsConnectedToAlexa.
            FindViewById<LinearLayout>(Resource.Id.llNotConnected).Visibility = IsConnectedToAlexa ? ViewStates.Gone : ViewStates.Visible;
            FindViewById<LinearLayout>(Resource.Id.llIsConnected).Visibility = IsConnectedToAlexa ? ViewStates.Visible : ViewStates.Gone;
        }

        void SetShoppingLists()
        {
            // Only use shopping lists stored from Alexa
            ShoppingLists = ShoppingListCollection.Instance.GetAllExternalLists();
        }

        async void ConnectToAlexa_Click(object sender, EventArgs e)
        {
            // If licensing refuses, the method returns before any message or browser launch.
            if (await LicensingCore.CanConnectToAlexa(this) == false)
            {
                return;
            }

            await MessageBoxUtils.ShowMessageBox(this,
                Localization.Core.AppResources.Alexa_You_will_be_redirected_to_the_Amazon_Alexa_website_where_you_can_enable_the_GarnoLio_skill,
                Localization.Core.AppResources.Alexa_Connect_to_Amazon_Alexa);

            // Runs only after the message box's task completes.
            await LaunchAlexaSkillUri();
        }

        async void DisconnectFromAlexa_Click(object sender, EventArgs e)
        {
            await MessageBoxUtils.ShowMessageBox(this,
                Localization.Core.AppResources.Alexa_You_will_be_redirected_to_the_Amazon_Alexa_website_where_you_can_disable_the_GarnoLio_skill,
                Localization.Core.AppResources.Alexa_Disconnect_from_Amazon_Alexa);

            await LaunchAlexaSkillUri();
        }

        private async Task LaunchAlexaSkillUri()
        {
            // The skill URL is fetched from the app core on every click and opened with a view
            // intent.
            var alexaSkillUrl = await App.Current.AppCore.GetAlexaSkillUrl();
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(alexaSkillUrl)));
        }

        async void isSyncedToExternalListChanged(ShoppingList shoppingList)
        {
            // The change is saved before the lists are reloaded, so the refreshed adapter reflects
            // the new value.
            await shoppingList.SaveChanges();
            SetShoppingLists();
            alexaListAdapter.UpdateDataSet(ShoppingLists);
        }
    }
}
