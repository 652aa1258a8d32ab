/*
 * Shows the app's cookbooks in a grid, or an empty-state panel when there are none, and opens the
 * cookbook edit page for a tapped cookbook or for a new one. The list is read from the
 * CookbookCollection singleton each time the page resumes. While the page is started it also
 * listens to that collection's update event, so changes made elsewhere are redrawn. OnStart
 * subscribes to that event and OnStop unsubscribes, which keeps the handler attached only while
 * the page is visible.
 */
using System;
using System.Collections.ObjectModel;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;

namespace GarnoLio.Pages
{
    [Activity]
    public class CookbookPage : BasePage
    {
        ObservableCollection<Cookbook> cookbooks;
        public ObservableCollection<Cookbook> Cookbooks
        {
            get { return this.cookbooks; }
            set { this.SetProperty(ref this.cookbooks, value); }
        }

        LinearLayout lnrCookbooks;
        LinearLayout lnrNoCookbooks;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Cookbooks);

            SetSupportActionBar(this.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            this.SupportActionBar.Title = AppResources.App_Cookbooks;

            this.FindViewById<Button>(Resource.Id.btnNewCookbook).Text = AppResources.Cookbook_New_cookbook;
            this.FindViewById<TextView>(Resource.Id.txvNoCookbooksDescription).Text = AppResources.Cookbook_No_cookbook_description;
            this.FindViewById<Button>(Resource.Id.btnCreateNew).Text = AppResources.Cookbook_Create_cookbook;
            this.FindViewById<ImageView>(Resource.Id.imgNoCookbooksBg).SetColorFilter(AppTheme.Instance.PrimaryColour);

            // Cached so PopulateCookbooks can switch between the grid panel and the empty-state
            // panel without looking them up again.
            this.lnrCookbooks = this.FindViewById<LinearLayout>(Resource.Id.lnrCookbooks);
            this.lnrNoCookbooks = this.FindViewById<LinearLayout>(Resource.Id.lnrNoCookbooks);

            // The toolbar-area button and the empty-state button share one handler, so both start
            // the same new-cookbook flow.
            this.FindViewById<Button>(Resource.Id.btnNewCookbook).Click += NewCookbook_Click;
            this.FindViewById<Button>(Resource.Id.btnCreateNew).Click += NewCookbook_Click;

            this.FindViewById<GridView>(Resource.Id.GridView).ItemClick += Cookbook_Click;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The singleton's event holds a reference to this page while subscribed, so the
            // matching removal in OnStop is needed to stop updates reaching a page that is no
            // longer visible.
            CookbookCollection.Instance.CollectionUpdatedEvent += this.OnCookbookCollectionUpdated;
        }

        protected override void OnStop()
        {
            base.OnStop();
            CookbookCollection.Instance.CollectionUpdatedEvent -= this.OnCookbookCollectionUpdated;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Runs on every return to the foreground, so changes saved on the edit page show up
            // without relying on the update event.
            this.PopulateCookbooks();
        }

        /// <summary>
        /// Creates the adapter on the first call and afterwards only hands the existing one the new
        /// list, so the grid is not rebuilt. With 0 cookbooks the grid panel is hidden and the
        /// empty-state panel shown; with 1 or more it is the reverse.
        /// </summary>
        void PopulateCookbooks()
        {
            this.Cookbooks = CookbookCollection.Instance.List;

            var gridView = this.FindViewById<GridView>(Resource.Id.GridView);
            if (gridView.Adapter == null)
            {
                gridView.Adapter = new CookbookAdapter(this, this.Cookbooks);
            }
            else
            {
                ((CookbookAdapter)gridView.Adapter).UpdateDataSet(this.Cookbooks);
            }

            this.lnrCookbooks.Visibility = this.Cookbooks.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
            this.lnrNoCookbooks.Visibility = this.Cookbooks.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// PopulateCookbooks touches views, so the refresh is posted through the UI dispatcher
        /// rather than run directly in the event handler.
        /// </summary>
        async void OnCookbookCollectionUpdated()
        {
            await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
            {
                this.PopulateCookbooks();
            });
        }

        void Cookbook_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The grid's position indexes Cookbooks, the same list given to the adapter, so
            // positions line up.
            var cookbook = this.Cookbooks[e.Position];
            CookbookEditPage.EditCookbook(this, cookbook);
        }

        async void NewCookbook_Click(object sender, EventArgs e)
        {
            await CookbookEditPage.NewCookbook(this);
        }
    }
}
