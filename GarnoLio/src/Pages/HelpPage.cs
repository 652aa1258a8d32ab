/*
 * Lists every help entry and opens a detail screen when one is tapped. A HelpItemsAdapter binds
 * the list view to the shared HelpItemCollection.HelpItems collection. The click handler indexes
 * that same collection by tap position. Only entries whose type is Item navigate to HelpItemPage,
 * and they pass their title as the parameter.
 */
using System.Collections.ObjectModel;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;

namespace GarnoLio.Pages
{
    [Activity]
    public class HelpPage : BasePage
    {
        /// <summary>
        /// This reads the static collection on every access, so the adapter and the click handler
        /// index the same list and positions line up.
        /// </summary>
        public ObservableCollection<HelpItem> HelpItems => Core.DataModel.HelpItemCollection.HelpItems;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(2131427406);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.help_item_toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = AppResources.Help_GarnoLio_Help;

            var listview = FindViewById<ListView>(Resource.Id.gridview);

            var adapter = new HelpItemsAdapter(this, HelpItems);
            listview.Adapter = adapter;
            listview.ItemClick += gridView_ItemClick;
        }

        void gridView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Only items of type Item open a detail screen; taps on any other type do nothing.
            if (HelpItems[e.Position].HelpItemType == Core.DataModel.HelpItemType.Item)
            {
                // The title is the only value passed to HelpItemPage, which uses it to find the
                // entry again.
                var title = HelpItems[e.Position].Title;
                GarnoLio.Common.NavigationHelper.Navigate(this, typeof(HelpItemPage), title);
            }
        }
    }
}
