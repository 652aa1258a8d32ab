/*
 * Binds recipe group tiles, each showing a title, a recipe count and a photo that can slide to the
 * group's next photo on a timer. GetView increments a holder's InstanceId each time the view is
 * reused, and each timer callback carries the id it started with. A callback whose id no longer
 * matches stops without scheduling another flip. Flips run on the UI thread: they move ImgPhoto2's
 * photo into ImgPhoto1, load the next photo into ImgPhoto2, animate both and schedule the next
 * flip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.DataModel;

namespace GarnoLio.Pages.Adapters
{
    public class RecipeGroupAdapter : BaseAdapter
    {
        const int maxPhotosToShowPerGroup = 5;

        readonly Context context;
        List<RecipeGroup> recipeGroups;
        int photosToShowPerGroup;

        static Random r = new Random();

		public static int DisplayPhotoSizePixels
		{
			// Tile side in pixels is the screen width divided by an integer resource, using
			// integer division, e.g. 1080 / 3 = 360.
			get { return Common.UI.ScreenWidthPixels / App.Current.Resources.GetInteger(Resource.Integer.SmallDisplayPhotoSizeDivisor); }
		}
        int displayPhotoBytes
        {
            // Bytes for one four-byte-per-pixel photo at tile size, e.g. 360 x 360 x 4 = 518,400.
            get { return DisplayPhotoSizePixels * DisplayPhotoSizePixels * 4; }
        }

        IInterpolator decelerateInterpolator = new DecelerateInterpolator();

        public RecipeGroupAdapter(Context context, List<RecipeGroup> recipeGroups)
        {
            this.context = context;
            this.recipeGroups = recipeGroups;
            CalcPhotosToShowPerGroup();
        }

        /// <summary>
        /// Update and redraw the recipe data
        /// </summary>
        /// <param name="recipeGroups"></param>
        public void UpdateDataSet(List<RecipeGroup> recipeGroups)
        {
            this.recipeGroups = recipeGroups;
            CalcPhotosToShowPerGroup();
            NotifyDataSetChanged();
        }

        // Limit the number of photos to be displayed, and the number of photo columns, depending on the maximum heap size
        private void CalcPhotosToShowPerGroup()
        {
            const int bytesPerMb = 1048576;
            long maxPhotoMemory = 0;
            
            // A heap of up to 32 MB allows 2 MB of photos, up to 64 MB allows 4 MB, and anything
            // larger allows 12 MB.
            if (App.Current.MaxHeapSizeBytes <= 32 * bytesPerMb)
            {
                maxPhotoMemory = 2 * bytesPerMb;
            }
            else if (App.Current.MaxHeapSizeBytes <= 64 * bytesPerMb)
            {
                maxPhotoMemory = 4 * bytesPerMb;
            }
            else 
            {
                maxPhotoMemory = 12 * bytesPerMb;
            }
            photosToShowPerGroup = 1;
            // Tries 5, 4 ... 1 photos per group and keeps the first that fits, or 1 if none fits;
            // e.g. groups with 3 and 7 photos at 518,400 bytes each give (3 + 5) x 518,400 =
            // 4,147,200 at 5, which fits 12 MB, so 5 is kept.
            for (var tileCols = maxPhotosToShowPerGroup; tileCols >= 1; tileCols--)
            {
                if (recipeGroups.Sum(rg => 
                        (rg.RecipesWithImages != null) && rg.RecipesWithImages[0].HasPhoto ? 
                        Math.Min(rg.RecipesWithImages.Count, tileCols) : 0) * 
                    (displayPhotoBytes) <= maxPhotoMemory)
                {
                    photosToShowPerGroup = tileCols;
                    break;
                }
            }
        }

        public override int Count
        {
            get { return recipeGroups.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Every item is null with id 0; tiles are bound by position alone.
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // For position 0, a recycled view that already shows the same title and count is
            // returned unchanged, which keeps its running timer and animation.
            if (position == 0 && convertView != null && ((ViewHolder)convertView.Tag).TextViewTitle.Text == recipeGroups[position].Title)
            {
                if (((ViewHolder)convertView.Tag).TextViewCount.Text == recipeGroups[position].Recipes.Count.ToString())
                {
                    return convertView;
                }
            }

            ViewHolder holder;
            if (convertView == null)
            {
				convertView = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.layout_recipe_group_tile, parent, false);
                holder = new ViewHolder();
                holder.FrmMain = convertView.FindViewById<FrameLayout>(Resource.Id.FrmMain);
                holder.ImgPhoto1 = convertView.FindViewById<ImageView>(Resource.Id.ImgPhoto1);
                holder.ImgPhoto2 = convertView.FindViewById<ImageView>(Resource.Id.ImgPhoto2);
				holder.TextViewTitle = convertView.FindViewById<TextView>(Resource.Id.TextViewTitle);
				holder.TextViewCount = convertView.FindViewById<TextView>(Resource.Id.TextViewCount);

                holder.ImgPhoto1.LayoutParameters = new FrameLayout.LayoutParams(DisplayPhotoSizePixels, DisplayPhotoSizePixels);
                holder.ImgPhoto2.LayoutParameters = new FrameLayout.LayoutParams(DisplayPhotoSizePixels, DisplayPhotoSizePixels);
                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
                // Bumping the id makes any FlipImage callback already scheduled for this holder
                // stop instead of flipping.
                holder.InstanceId++;
                if (holder.timer != null)
                {
                    StopTimer(holder.timer);
				}
                if (holder.animator1 != null)
                {
                    holder.animator1.Cancel();
                }
                if (holder.animator2 != null)
                {
                    holder.animator2.Cancel();
                }
                
                // Restores the starting layout, with ImgPhoto1 in view and ImgPhoto2 one tile
                // below it.
                holder.ImgPhoto1.SetY(0);
                holder.ImgPhoto2.SetY(DisplayPhotoSizePixels);
                // To get around the issue where we get OOM exceptions when rotating, we always need to dispose of the bitmaps (see here: https://forums.xamarin.com/discussion/36389/using-recyclebitmap-error)
                if (holder.ImgPhoto1.Drawable != null && ((BitmapDrawable)holder.ImgPhoto1.Drawable).Bitmap != Recipe.DefaultLargeImage)
				{
					holder.ImgPhoto1.RecycleBitmap();
				}
				holder.ImgPhoto2.RecycleBitmap();
			}

            var rg = recipeGroups[position];
            holder.RecipeGroup = rg;
            // Every new binding starts cycling from the group's first photo.
            holder.PhotoIndex = 0;
            if (rg.RecipesWithImages != null)
            {
                if (rg.RecipesWithImages[0].HasPhoto)
                {
                    var photo = rg.RecipesWithImages[0].PhotoDb;
                    if (photo != null)
                    {
                        try
                        {
							// Decoded at tile size as RGB_565, two bytes per pixel; decode errors
							// are swallowed.
							holder.ImgPhoto1.SetImageViewBitmapFromData(photo, DisplayPhotoSizePixels, Bitmap.Config.Rgb565);
                        }
                        catch
                        {
                        }
                    }
                    // Only groups with more than one image recipe get a flip timer.
                    if (rg.RecipesWithImages.Count > 1)
                    {
                        StartTimer(holder);
                    }
                }
                else
                {
                    // A group whose first image recipe has no photo shows the shared default image
                    // and never flips.
                    holder.ImgPhoto1.SetImageBitmap((Bitmap)Recipe.DefaultLargeImage);
                }
            }

            holder.TextViewTitle.Text = rg.Title;
            holder.TextViewCount.Text = rg.Recipes.Count.ToString();

			return convertView;
        }

        /// <summary>
        /// Start displaying additional recipe photos from the recipe group, if they exist
        /// </summary>
        /// <param name="holder"></param>
        private void StartTimer(ViewHolder holder)
        {
            TimerFactory timerFactory = new TimerFactory();
            // The tuple fixes the InstanceId at start time; r.Next(5) returns 0 to 4, so the delay
            // is 5 to 9 seconds, e.g. 2 gives 7 seconds.
            holder.timer = timerFactory.CreateTimer(FlipImage, Tuple.Create(holder, holder.InstanceId), TimeSpan.FromSeconds(r.Next(5) + 5));
        }

        /// <summary>
        /// Stop timer on the current UI thread
        /// </summary>
        /// <param name="timer"></param>
        private void StopTimer(object timer)
        {
            TimerFactory timerFactory = new TimerFactory();
            timerFactory.StopPeriodicTimer(ref timer);
        }

        /// <summary>
        /// Flip to the next recipe group image for the holder (if the instance ID has not changed)
        /// </summary>
        /// <param name="state"></param>
        private void FlipImage(object state)
        {
            // With the setting off, the callback returns without rescheduling, so this tile stays
            // still until GetView binds it again.
            if (!AppSettings.ShowScrollingRecipePhotos)
            {
                return;
            }

            // Need to invoke on UI thread
            ServiceLocator.UIDispatcher.InvokeOnUI(() =>
            {
                try
                {
                    var holderState = (state as Tuple<ViewHolder, int>);
                    var holder = holderState.Item1;
                    int instanceId = holderState.Item2;
                    // Need to dispose manually as we no longer use a static placeholder bitmap
                    // This is because the garbage collector does not free the bitmaps if re-using the same placeholder image
                    if (holder.FrmMain.Parent == null)
                    {// Recipe group item has been disposed
                        if (holder.ImgPhoto1.Drawable != null)
                        {
                            if (((BitmapDrawable)holder.ImgPhoto1?.Drawable).Bitmap != Recipe.DefaultLargeImage)
                            {
                                holder.ImgPhoto1.RecycleBitmap();
                            }
                        }
                        holder.ImgPhoto2.RecycleBitmap();
                    }

                    if (holder.InstanceId != instanceId)
                    {
                        return; // We know it's been re-used and the timer will stop
                    }
                    // A tile that is not on screen skips the flip and schedules no new timer, so
                    // it stops cycling until it is bound again.
                    if (!holder.FrmMain.IsShown)
                    {
                        return;
                    }

                    // Wraps to 0 after the last photo, e.g. with 3 photos the index runs 1, 2, 0,
                    // 1.
                    holder.PhotoIndex++;
                    if (holder.PhotoIndex >= holder.RecipeGroup.RecipesWithImages.Count)
                    {
                        holder.PhotoIndex = 0;
                    }

                    // On the first flip ImgPhoto2 has no bitmap, so ImgPhoto1 keeps the group's
                    // first photo; on later flips ImgPhoto1 takes ImgPhoto2's live drawable after
                    // its own bitmap is recycled.
                    if (holder.ImgPhoto2.Drawable != null)
                    {
                        if (holder.ImgPhoto2.Drawable is BitmapDrawable)
                        {
                            if (((BitmapDrawable)holder.ImgPhoto2.Drawable).Bitmap != null)
                            {
                                if (!((BitmapDrawable)holder.ImgPhoto2.Drawable).Bitmap.IsRecycled)
                                {
                                    holder.ImgPhoto1.RecycleBitmap();
                                    holder.ImgPhoto1.SetImageDrawable(holder.ImgPhoto2.Drawable);
                                }
                            }
                        }
                    }

                    var photo = holder.RecipeGroup.RecipesWithImages[holder.PhotoIndex].PhotoDb;
					holder.ImgPhoto2.SetImageViewBitmapFromData(photo, DisplayPhotoSizePixels, Bitmap.Config.Rgb565);
					holder.ImgPhoto1.SetY(0);
					holder.ImgPhoto2.SetY(DisplayPhotoSizePixels);

					// Moves ImgPhoto1 up by one tile height and ImgPhoto2 to zero translation over
					// 1000 ms, slowing down toward the end.
					holder.animator1 = holder.ImgPhoto1.Animate().TranslationY((float)-DisplayPhotoSizePixels).SetDuration(1000).SetInterpolator(decelerateInterpolator);
					holder.animator2 = holder.ImgPhoto2.Animate().TranslationY(0f).SetDuration(1000).SetInterpolator(decelerateInterpolator);

                    // Schedules the next flip with a new random delay, carrying the InstanceId
                    // that was just found to match.
                    StartTimer(holder);
                }
                catch (System.Exception)
                {// Setting the Y can fail if the view is disposed.
                }
            });
        }

        /// <summary>
        /// Stored in convertView.Tag, which only accepts a Java.Lang.Object.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public FrameLayout FrmMain;
            public ImageView ImgPhoto1;
            public ImageView ImgPhoto2;
            public TextView TextViewTitle;
            public TextView TextViewCount;
            /// <summary>
            /// Incremented on every rebind and compared with the id that a timer captured when it
            /// started.
            /// </summary>
            public int InstanceId;
            public RecipeGroup RecipeGroup;
            public System.Threading.Timer timer;
            /// <summary>
            /// Index into RecipeGroup.RecipesWithImages of the photo that the latest flip loaded.
            /// </summary>
            public int PhotoIndex;
            public ViewPropertyAnimator animator1;
            public ViewPropertyAnimator animator2;
        }
    }
}
