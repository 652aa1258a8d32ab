/*
 * Lists the entries offered for adding recipes to a cookbook, each as a checkbox with a title. All
 * data comes from the page model passed in, and Count and GetView read its AddToCookbookItems
 * live, so UpdateDataSet only has to request a redraw after the model changes. Each row is
 * inflated once, with its views cached in a ViewHolder in the row's Tag. On every bind, the
 * checkbox state, left indent and title weight are set from the item and from the model's grouping
 * type.
 */
using Android.Content;
using Android.Widget;
using Android.Views;
using GarnoLio.Core.DataModel;
using Android.Graphics;

namespace GarnoLio.Pages.Adapters
{
    public class CookbookAddRecipesAdapter : BaseAdapter
    {
        private readonly Context context;
        /// <summary>
        /// This adapter reads the model but never changes it.
        /// </summary>
        private CookbookAddRecipesPageModel cookbookAddRecipesPageModel;

        public CookbookAddRecipesAdapter(Context context, CookbookAddRecipesPageModel cookbookAddRecipesPageModel)
        {
            this.context = context;
            this.cookbookAddRecipesPageModel = cookbookAddRecipesPageModel;
        }
        /// <summary>
        /// Refreshes the displayed items from the page model
        /// </summary>
        public void UpdateDataSet()
        {
            this.NotifyDataSetChanged();
        }

        public override int Count
        {
            get { return this.cookbookAddRecipesPageModel.AddToCookbookItems.Count; }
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
            public TextView txtDescription;
            public CheckBox cbxIsChecked;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                convertView = ((LayoutInflater)this.context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.ListRow_CookbookAddRecipe, parent, false);

                holder = new ViewHolder();
                holder.txtDescription = convertView.FindViewById<TextView>(Resource.Id.txtDescription);
                holder.cbxIsChecked = convertView.FindViewById<CheckBox>(Resource.Id.cbxIsChecked);

                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            // Each entry pairs an IsChecked state with the underlying add-recipe value.
            var item = this.cookbookAddRecipesPageModel.AddToCookbookItems[position];
            var cookbookAddRecipe = item.Value;

            holder.cbxIsChecked.Checked = item.IsChecked;

            var layoutParams = holder.cbxIsChecked.LayoutParameters as ViewGroup.MarginLayoutParams;
            // There is no indent for the all-recipes entry, or for any entry when grouping by
            // title; every other entry is pushed in by 32 dp.
            int leftMarginDp = (cookbookAddRecipe.ItemType == AddToCookbookItemType.AllRecipes ||
                                 this.cookbookAddRecipesPageModel.SelectedCookbookAddRecipeGroupType == CookbookAddRecipeGroupType.Title) ? 0 : 32;
            // Margins are set on every bind because a recycled row still carries the indent of the
            // item it last showed.
            layoutParams.SetMargins(Common.UI.DPtoPx(leftMarginDp), 0, 0, 0);
            holder.cbxIsChecked.LayoutParameters = layoutParams;

            holder.txtDescription.Text = cookbookAddRecipe.Title;
            // Only plain recipe entries use a normal typeface; every other item type is bold.
            holder.txtDescription.SetTypeface(null, (cookbookAddRecipe.ItemType == AddToCookbookItemType.Recipe) ? TypefaceStyle.Normal : TypefaceStyle.Bold);

            return convertView;
        }

        private static int displayPhotoSizePixels = (int)App.Current.Resources.GetDimension(Resource.Dimension.default_thumbnail_width);
    }
}
