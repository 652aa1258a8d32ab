/*
 * Fills a grid of cookbooks, and each cell shows a rendered cover page, a placeholder text when
 * there is no cover, the name and a recipe count text. Rows are inflated once, and their views are
 * cached in a ViewHolder in the row's Tag, together with an image renderer bound to the cover
 * ImageView. Every GetView call initialises that renderer and has a new CookbookCreator draw the
 * cover of the cookbook at that position into it. It then sizes the cover area from the grid's
 * column width.
 */
using Android.Content;
using Android.Widget;
using Android.Views;
using System.Collections.ObjectModel;
using GarnoLio.Core.DataModel;
using Android.Graphics;
using GarnoLio.DataModel;
using Android.Content.Res;

namespace GarnoLio.Pages.Adapters
{
    public class CookbookAdapter : BaseAdapter
    {
        private readonly Context context;
        private ObservableCollection<Cookbook> cookbooks;

        public CookbookAdapter(Context context, ObservableCollection<Cookbook> cookbooks)
        {
            this.context = context;
            // Count and GetView index this collection by position; UpdateDataSet swaps it for
            // another one.
            this.cookbooks = cookbooks;
        }
        /// <summary>
        /// Sets the data the adapter should use to update the dataset
        /// </summary>
        public void UpdateDataSet(ObservableCollection<Cookbook> cookbooks)
        {
            this.cookbooks = cookbooks;
            this.NotifyDataSetChanged();
        }
        public override int Count
        {
            get { return this.cookbooks.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
        
        public override long GetItemId(int position)
        {
            // Could get read of this and the GetItem, but might be better to have them anyway
            return 0;
        }

        private class ViewHolder : Java.Lang.Object
        {
            public LinearLayout lnrCoverPage;
            public ImageView imgCookbookCoverPageView;
            public ImageViewCanvasCookbookRenderer imageViewCanvasCookbookRenderer;
            public TextView TxtNoCoverPage;
            public TextView TxtName;
            public TextView TxtDescription;
            public Cookbook Cookbook;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                convertView = ((LayoutInflater)this.context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.ListRow_Cookbook, parent, false);

                holder = new ViewHolder();
                holder.lnrCoverPage = convertView.FindViewById<LinearLayout>(Resource.Id.lnrCoverPage);
                holder.imgCookbookCoverPageView = convertView.FindViewById<ImageView>(Resource.Id.imgCookbookCoverPageView);
                // One renderer per row view, reused whenever the row is recycled for another
                // cookbook.
                holder.imageViewCanvasCookbookRenderer = new ImageViewCanvasCookbookRenderer(holder.imgCookbookCoverPageView);
                holder.TxtNoCoverPage = convertView.FindViewById<TextView>(Resource.Id.txtNoCoverPage);
                holder.TxtName = convertView.FindViewById<TextView>(Resource.Id.txtName);
                holder.TxtDescription = convertView.FindViewById<TextView>(Resource.Id.txtDescription);

                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }
            var cookbook = this.cookbooks[position];
            holder.Cookbook = cookbook;
            // A new creator is made on every bind, tied to this row's renderer, so it draws the
            // cookbook now at this position.
            var cookbookCreator = new CookbookCreator(cookbook, holder.imageViewCanvasCookbookRenderer, 72);

            // It is ok to create the page content here
            holder.imageViewCanvasCookbookRenderer.Initialise();
            // This runs right after the renderer's Initialise on every bind, recycled rows
            // included, so the cover is drawn for the current cookbook.
            cookbookCreator.AddCoverPage();

            holder.TxtNoCoverPage.Text = Localization.Core.AppResources.Cookbook_Cover_Page_Layout_No_cover_page;
            // The placeholder shows only when the cookbook has no cover page.
            holder.TxtNoCoverPage.Visibility = cookbook.HasCoverPage ? ViewStates.Gone : ViewStates.Visible;
            holder.TxtName.Text = cookbook.Name;
            holder.TxtDescription.Text = cookbook.RecipeCountDescription;

            // Set the aspect ratio the same as used to create the cover page
            holder.lnrCoverPage.LayoutParameters.Height = (int)(((parent as GridView).ColumnWidth * 1.2941176470588236));

            // The cover height set above is the column width times the fixed ratio, truncated to
            // an int: a 100 px column gives 129 px. The parent must be a GridView; with any other
            // parent the as-cast yields null and reading ColumnWidth throws.
            return convertView;
        }
    }
}
