/*
 * Shows a single help entry on its own screen. It sets up the toolbar as the action bar with an up
 * button, then reads the string extra "Params" from the starting intent and looks up the matching
 * HelpItem in HelpItemCollection. The item's title and description then fill the two text views.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using Android.Text;

namespace GarnoLio.Pages
{
    [Activity]
    public class HelpItemPage : BasePage
    {
        private HelpItem helpItem = null;
        public HelpItem HelpItem
        {
            get { return helpItem; }
            set { SetProperty(ref helpItem, value); }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout has to be set before the FindViewById calls below, because they search
            // this layout.
            SetContentView(Resource.Layout.help_item_page);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.help_item_toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = AppResources.Help_GarnoLio_Help;

            // HelpPage starts this screen and passes the tapped item's title, so the key used for
            // the lookup is that title.
            HelpItem = HelpItemCollection.GetHelpItem(this.Intent.GetStringExtra("Params"));

            var title = FindViewById<TextView>(Resource.Id.tv_title);
            var description = FindViewById<TextView>(Resource.Id.tv_description);
            
            title.Text = HelpItem.Title;
            description.Text = HelpItem.Description;
        }
    }
}
