/*
 * Full-screen dialog that pages through a recipe's photos using a ViewPager and an adapter of
 * single-photo pages. Only the recipe id and a photo index travel in arguments and saved state;
 * the recipe itself is loaded from RecipeRepository in OnCreate. The pager uses positions 0, 1 and
 * 2. When a swipe settles on edge position 0 or 2, the adapter is asked to shift its photos, and
 * if it does, the pager jumps back to the middle position without animation. This lets the user
 * keep swiping in either direction, while RecipeIndex reports the photo being viewed.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;

namespace GarnoLio.Pages.Views
{
    public class RecipePhotosDialog : DialogFragment
    {
        /// <summary>
        /// Fragment tag used by Show when adding the dialog.
        /// </summary>
        public const string DialogTag = "RecipePhotoDialog";
        const string ArgumentRecipeId = "RecipeId";
        const string ArgumentPhotoIndex = "PhotoIndex";

        /// <summary>
        /// Loaded in OnCreate. The child page fragments read it through Recipe when they are
        /// recreated.
        /// </summary>
        private Recipe recipe;
        /// <summary>
        /// Photo to open at: taken from saved state after recreation, otherwise from the arguments.
        /// </summary>
        private int photoIndex;
        private RecipePhotosFragmentPagerAdapter viewPagerAdapter;
        private ViewPager viewPager;
        /// <summary>
        /// Pager position, updated by PageSelected; it starts at 0 until the first selection event.
        /// </summary>
        private int viewPagerSelectedIndex = 0;

        public Recipe Recipe => this.recipe;

        /// <summary>
        /// Null when the adapter is not built yet or the position is outside its page array.
        /// </summary>
        private RecipePhotoSinglePageView currentRecipePhotoPageView =>
            (this.viewPagerAdapter != null && this.viewPagerSelectedIndex < this.viewPagerAdapter.RecipePhotoSinglePageViews.Length) ?
            this.viewPagerAdapter.RecipePhotoSinglePageViews[this.viewPagerSelectedIndex] : null;

        /// <summary>
        /// Index of the photo on the selected page; OnSaveInstanceState depends on it.
        /// </summary>
        public int RecipeIndex => this.currentRecipePhotoPageView.PhotoIndex;

        public static void Show(FragmentActivity activity, Recipe recipe, int photoIndex)
        {
            var alert = RecipePhotosDialog.NewInstance(recipe, photoIndex);
            alert.Show(activity.SupportFragmentManager, DialogTag);
        }

        public static RecipePhotosDialog NewInstance(Recipe recipe, int photoIndex)
        {
            var arguments = new Bundle();
            // Only the id is stored, so the arguments stay small and the dialog can be rebuilt
            // after the process restarts.
            arguments.PutString(ArgumentRecipeId, recipe.Id);
            arguments.PutInt(ArgumentPhotoIndex, photoIndex);

            var fragment = new RecipePhotosDialog { Cancelable = true, Arguments = arguments };
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Black full-screen theme with no title bar.
            this.SetStyle(StyleNormal, Android.Resource.Style.ThemeBlackNoTitleBarFullscreen);

            this.recipe = new RecipeRepository().GetById(this.Arguments.GetString(ArgumentRecipeId));
            // Saved state wins over the argument, so after a rotation the dialog reopens on the
            // photo that was being viewed.
            this.photoIndex = (savedInstanceState ?? this.Arguments).GetInt(ArgumentPhotoIndex);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // The current photo is saved under the same key as the argument; OnCreate reads the
            // saved state when there is one, otherwise Arguments.
            outState.PutInt(ArgumentPhotoIndex, RecipeIndex);
            base.OnSaveInstanceState(outState);
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            Dialog dialog = base.OnCreateDialog(bundle);

            //Get rid of the dialog's title area
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Black));

            // Display cutout modes exist from API 28. ShortEdges lets the window draw into the
            // cutout, and LayoutNoLimits lets it extend past the screen decorations.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 28)
            {
                dialog.Window.Attributes.LayoutInDisplayCutoutMode = LayoutInDisplayCutoutMode.ShortEdges;
                dialog.Window.SetFlags(WindowManagerFlags.LayoutNoLimits, WindowManagerFlags.LayoutNoLimits);
            }
            // Keeps the screen awake while photos are shown, if the setting is on.
            if (Core.DataModel.AppSettings.KeepScreenOn)
            {
                dialog.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }

            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated without a parent; the dialog window provides the container.
            View view = inflater.Inflate(Resource.Layout.recipe_photos, null);

            //Create the adapter and get fields in place for the initial photo index passed in
            this.viewPagerAdapter = new RecipePhotosFragmentPagerAdapter(this.ChildFragmentManager, this.recipe, this.photoIndex);
            // The initial pages are built before the adapter is given to the pager, so the first
            // layout already has photos.
            this.viewPagerAdapter.CreateInitialPhotos();

            //Set up the view pager in the view
            this.viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager_pager);
            this.viewPager.Adapter = this.viewPagerAdapter;
            // A limit of two keeps every position alive around the middle one, so swiping never
            // recreates a page.
            this.viewPager.OffscreenPageLimit = 2;
            this.viewPager.PageSelected += ViewPager_PageSelected;
            this.viewPager.PageScrollStateChanged += ViewPager_PageScrollStateChanged;
            // The jump has no animation, so the dialog opens directly on the requested photo.
            this.viewPager.SetCurrentItem(this.viewPagerAdapter.InitialItemIndex, false); //Set the initial position for the pager

            view.FindViewById<ImageButton>(Resource.Id.imageButton_close).Click += Close;

            return view;
        }

        private void Close(object sender, System.EventArgs e)
        {
            this.Dismiss();
        }

        private void ViewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            this.viewPagerSelectedIndex = e.Position;
        }

        private void ViewPager_PageScrollStateChanged(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
            // Acting only once scrolling is idle keeps the adapter from changing under a swipe
            // that is still moving.
            if (e.State == ViewPager.ScrollStateIdle)
            {
                if (this.viewPagerSelectedIndex == 0)
                {
                    // When the adapter reports it moved, the pager snaps back to the middle. When
                    // it reports false, the pager stays on the edge page.
                    if (this.viewPagerAdapter.MovePrevious())
                    {
                        this.viewPager.SetCurrentItem(1, false);
                    }
                }
                else if (this.viewPagerSelectedIndex == 2)
                {
                    // The same rule at the right edge, going forward.
                    if (this.viewPagerAdapter.MoveNext())
                    {
                        this.viewPager.SetCurrentItem(1, false);
                    }
                }
            }
        }
    }
}
