/*
 * Lets the user pick a cover page layout for a cookbook and hands the choice back to the calling
 * activity. Show serializes the cookbook into a temp file and starts this page for a result.
 * OnCreate reads that file back, builds the layout items from it and binds them to a grid. Tapping
 * a cell deletes the file and returns the chosen layout as an int extra with Result.Ok. Pressing
 * back deletes the file and leaves the result unset.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;

namespace GarnoLio.Pages
{
    [Activity()]
    public class CookbookSelectCoverPageLayoutPage : BasePage
    {
        /// <summary>
        /// The file name is the same for every use, so a second Show overwrites any file that is
        /// still waiting.
        /// </summary>
        const string CookbookTempFileName = "CookbookCoverPageLayoutPageCookbook.tmp";

        List<CookbookCoverPageLayoutItemWithCookbook> cookbookCoverPageLayoutItemWithCookbooks;

        public static void Show(Activity activity, Cookbook cookbook, int requestCode)
        {
            // The file is written before navigation because OnCreate depends on it.
            FileUtils.CreateTempFileFromByteArray(CookbookTempFileName, ObjectSerializer.Serialize(cookbook));

            var intent = new Intent(activity, typeof(CookbookSelectCoverPageLayoutPage));
            NavigationHelper.NavigateForResult(activity, intent, requestCode);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.CookbookSelectCoverPageLayoutView);

            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            this.SupportActionBar.Title = AppResources.Cookbook_Select_cover_page_layout;

            // This only works when the page was started through Show, which wrote this file.
            var cookbook = ObjectSerializer.Deserialize<Cookbook>(FileUtils.GetByteArrayFromTempFilename(CookbookTempFileName));
            cookbookCoverPageLayoutItemWithCookbooks = Cookbook.CreateCookbookCoverPageLayoutItemWithCookbooks(cookbook);

            var gridView = FindViewById<GridView>(Resource.Id.cookbookCoverPageLayoutGridView);

            var adapter = new CookbookSelectCoverPageLayoutAdapter(this, cookbookCoverPageLayoutItemWithCookbooks);

            gridView.Adapter = adapter;
            gridView.ItemClick += gridView_ItemClick;
        }

        void gridView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            FileUtils.DeleteFile(CookbookTempFileName);

            var data = new Intent();
            // e.Position indexes the same list that was given to the adapter.
            data.PutExtra("CoverPageLayout", (int)cookbookCoverPageLayoutItemWithCookbooks[e.Position].CookbookCoverPageLayoutItem.Value);
            SetResult(Result.Ok, data);

            // Calling base.OnBackPressed closes the page without running the override, which would
            // delete the file a second time.
            base.OnBackPressed();
        }

        public override void OnBackPressed()
        {
            FileUtils.DeleteFile(CookbookTempFileName);

            base.OnBackPressed();
        }
    }
}
