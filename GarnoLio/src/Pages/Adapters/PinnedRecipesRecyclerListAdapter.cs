/*
 * Shows pinned recipes as cards with a photo and a title in a RecyclerView. Tapping a photo sends
 * its position, along with the ids and scales of every pinned recipe in list order, to the
 * selection callback. Long-pressing a photo sends that PinnedRecipe and the photo view to the
 * long-click callback. Photos are decoded from stored bytes at one pixel size shared by all rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using Color = Android.Graphics.Color;

namespace GarnoLio.Pages.Adapters
{
    public class PinnedRecipesRecyclerListAdapter : RecyclerView.Adapter
    {
        private readonly Context context;
        /// <summary>
        /// UpdateDataSet replaces this list as a whole; the click callbacks below read whichever
        /// list is current when the click happens.
        /// </summary>
        private List<PinnedRecipe> pinnedRecipes;
        private Action<int, List<string>, List<string>> onPinnedRecipeSelected;
        private Action<PinnedRecipe, View> onPinnedRecipeLongClicked;

        public PinnedRecipesRecyclerListAdapter(Context context, List<PinnedRecipe> pinnedRecipes,
            Action<int, List<string>, List<string>> onPinnedRecipeSelected,
            Action<PinnedRecipe, View> onPinnedRecipeLongClicked)
        {
            this.context = context;
            this.pinnedRecipes = pinnedRecipes;
            this.onPinnedRecipeSelected = onPinnedRecipeSelected;
            this.onPinnedRecipeLongClicked = onPinnedRecipeLongClicked;
        }

        public void UpdateDataSet(List<PinnedRecipe> pinnedRecipes)
        {
            this.pinnedRecipes = pinnedRecipes;
            NotifyDataSetChanged();
        }

        public override int ItemCount => pinnedRecipes.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var vh = new ItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_pinned_card, parent,false));
            // Wired once per created holder, so a recycled holder keeps a single subscription.
            vh.PinnedRecipeSelectedEvent += PinnedRecipeSelected;
            vh.PinnedRecipeLongClickedEvent += PinnedRecipeLongClicked;
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var holder = (viewHolder as ItemViewHolder);
            var pinnedRecipe = pinnedRecipes[position];
            holder.pinnedRecipe = pinnedRecipe;
        
            var bytes = pinnedRecipe.Recipe.PhotoDb;
            // Stored bytes are decoded at displayPhotoSizePixels with Rgb565, 16 bits per pixel
            // with no alpha, half the memory of Argb8888. A recipe without a photo gets the shared
            // default small image.
            if (bytes != null)
            {
                ImageUtils.SetImageViewBitmapFromData(holder.ImgPhoto, bytes, displayPhotoSizePixels, Bitmap.Config.Rgb565);
            }
            else
            {
                holder.ImgPhoto.SetImageBitmap((Bitmap)Recipe.DefaultSmallImage);
            }

            holder.txtTitle.Text = pinnedRecipe.Recipe.Title;
        }

        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            public View itemView;
            public PinnedRecipe pinnedRecipe;
            public ImageView ImgPhoto;
            public TextView txtTitle;

            public delegate void PinnedRecipeSelected(int pos);
            public PinnedRecipeSelected PinnedRecipeSelectedEvent;
            public delegate void PinnedRecipeLongClicked(int pos, View view);
            public PinnedRecipeLongClicked PinnedRecipeLongClickedEvent;

            public ItemViewHolder(View itemView) : base(itemView)
            {
                this.itemView = itemView;
                ImgPhoto = itemView.FindViewById<ImageView>(Resource.Id.imagePhoto);
                ImgPhoto.Click += ImgPhoto_Click;
                ImgPhoto.LongClick += ImgPhoto_LongClick;
                txtTitle = itemView.FindViewById<TextView>(Resource.Id.textTitle);
            }

            private void ImgPhoto_Click(object sender, EventArgs e)
            {
                // Uses the holder's adapter position at click time, so the index matches the
                // current list order.
                if (PinnedRecipeSelectedEvent != null)
                    PinnedRecipeSelectedEvent(AdapterPosition);
            }

            private void ImgPhoto_LongClick(object sender, View.LongClickEventArgs e)
            {
                if (PinnedRecipeLongClickedEvent != null)
                    PinnedRecipeLongClickedEvent(AdapterPosition, ImgPhoto);
            }
        }

        /// <summary>
        /// Read once from the application's resources when the class is first used. GetDimension
        /// gives pixels for the current display, and the cast drops any fraction, so 95.6 becomes
        /// 95.
        /// </summary>
        private static int displayPhotoSizePixels = (int)(App.Current as Context).Resources.GetDimension(Resource.Dimension.recipeSmallPhotoSize);

        private void PinnedRecipeSelected(int pos)
        {
            // Both lists are built in adapter order, so pos indexes them directly: with ids
            // [a,b,c] and pos 1, the tapped recipe is b, at the scale in slot 1.
            onPinnedRecipeSelected(pos, pinnedRecipes.Select(pr => pr.Recipe.Id).ToList(), pinnedRecipes.Select(pr => pr.Scale).ToList());
        }

        private void PinnedRecipeLongClicked(int pos, View view)
        {
            // Turns the position into the PinnedRecipe itself before calling out.
            onPinnedRecipeLongClicked(pinnedRecipes[pos], view);
        }
    }
}
