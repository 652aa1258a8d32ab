using System;
using System.Linq;

using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    /// <summary>
    /// Recipe View - Single Page
    /// </summary>
    public class RecipeViewSinglePageView : RecipeViewSinglePageBaseFragment
    {
        #region Constants

        /// <summary>
        /// The font size that will be applied, scaled by SP Size. Should use SP Size instead of PX due
        /// to the number of fonts this design accommodates.
        /// </summary>
        protected const int MediumFontSizeSP = 14;

        /// <summary>
        /// The font size that will be applied, scaled by SP Size. Should use SP Size instead of PX due
        /// to the number of fonts this design accommodates.
        /// </summary>
        protected const int LargeFontSizeSP = 22;

        /// <summary>
        /// Every three zoom levels add exactly this many sp. Single levels lose the remainder of
        /// the division by 3.
        /// </summary>
        private const int ZoomScaleFactor = 20;
      
        #endregion

        #region Fields

        private ScaleScrollView svwMain;
        private Drawable backCircleDrawable;
        private Drawable editCircleDrawable;
        private Drawable editBlackDrawable;
        private Drawable shareCircleDrawable;
        private Drawable shareBlackDrawable;

        #endregion

        #region Propertiews

        /// <summary>
        /// The pixel size that the Recipe photo should be scaled to.
        /// </summary>
        private int displayPhotoSizePixels
        {
            get
            {
                // Tablets use a fixed square of 350 dp in landscape and 250 dp otherwise, and
                // phones use the full screen width. The same value sizes the photo view, the
                // decoded bitmap and the toolbar fade thresholds, so changing it moves all three
                // together.
                if (UI.IsTablet)
                {
                    if (Activity.Resources.Configuration.Orientation != Android.Content.Res.Orientation.Portrait)
                    {
                        return UI.DPtoPx(350);
                    }

                    return UI.DPtoPx(250);
                }
                return UI.ScreenWidthPixels;
            }
        }

        /// <summary>
        /// The layout resource ID for the Fragment specific layout
        /// </summary>
        public int LayoutResourceId
        {
            // Tablets use one layout for both orientations. Phones always use the portrait layout.
            get { return UI.IsTablet ? Resource.Layout.RecipeViewSinglePage_Tablet : Resource.Layout.RecipeViewSinglePage_Portrait; }
        }

        /// <summary>
        /// Valid only after OnCreateView, since svwMain is null before that.
        /// </summary>
        public int ScrollViewerVerticalScrollOffset
        { 
            get { return svwMain.ScrollY; }
        }

        #region Constructors

        /// <summary>
        /// Constructor for <see cref="RecipeViewSinglePageView"/>
        /// </summary>
        public RecipeViewSinglePageView(Recipe recipe, string scale, int recipeIndex)
        {
            // Values given here live only in this instance. If Android recreates the fragment
            // through the parameterless constructor, they come back only from the bundle read in
            // OnCreateView.
            Recipe = recipe;
            Scale = scale;
            RecipeIndex = recipeIndex;
        }

        /// <summary>
        /// Constructor for <see cref="RecipeViewSinglePageView"/>
        /// </summary>
        public RecipeViewSinglePageView()
        {
        }

        #endregion

        public RecipeViewPage RecipeViewPage
        {
            get
            {
                // The host activity must be a RecipeViewPage, otherwise this cast throws. Before
                // the fragment is attached, Activity is null.
                return (RecipeViewPage)Activity;
            }
        }

        /// <summary>
        /// The current zoom level
        /// </summary>
        public int ZoomLevel
        {
            get
            {
                // Zoom level lives on the activity, so every page hosted there shares one zoom.
                return RecipeViewPage.ZoomLevel;
            }
        }

        /// <summary>
        /// The font size that is adjusted based on the <see cref="ZoomLevel"/>
        /// </summary>
        protected float ZoomedMediumFontSizeSP
        {
            get
            {
                // This is integer arithmetic, truncated before the float conversion. ZoomLevel 1
                // adds 20 / 3 = 6, giving 20 sp, and ZoomLevel 3 adds 20, giving 34 sp. A negative
                // level truncates toward zero, so -1 gives 8 sp.
                return MediumFontSizeSP + (ZoomScaleFactor * ZoomLevel / 3);
            }
        }

        /// <summary>
        /// The font size that is adjusted based on the <see cref="ZoomLevel"/>
        /// </summary>
        protected float ZoomedLargeFontSizeSP
        {
            get
            {
                // Same step as the medium size. ZoomLevel 2 adds 40 / 3 = 13, giving 35 sp.
                return LargeFontSizeSP + (ZoomScaleFactor * ZoomLevel / 3);
            }
        }

        #region Data

        /// <summary>
        /// The selected <see cref="Recipe"/>
        /// </summary>
        public Recipe Recipe { get; set; }

        /// <summary>
        /// Scale of ingredient measurements
        /// </summary>
        public string Scale { get; set; }

        /// <summary>
        /// Position of the <see cref="Recipe"/> in the recipe view viewmodel's filtered sorted recipes.
        /// </summary>
        public int RecipeIndex { get; set; }

        /// <summary>
        /// This is rebuilt from the shared state collection on every access. Ticked ingredients
        /// therefore survive refreshes and follow the current Scale.
        /// </summary>
        public System.Collections.Generic.List<SelectableObject<Core.Interface.DataModel.AttributedString>> SelectableScaledIngredients
        {
            get
            {
                return RecipeViewStateCollection.Instance.GetSelectableScaledIngredients(this.Recipe, this.Scale);
            }
        }

        public System.Collections.Generic.List<SelectableObject<Core.Interface.DataModel.AttributedString>> SelectableDirections
        {
            get
            {
                return RecipeViewStateCollection.Instance.GetSelectableDirections(this.Recipe);
            }
        }

        #endregion
     
        #endregion

        #region Methods

        #region Initialization
        /// <summary>
        /// Init components
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call runs before this fragment's own layout is inflated.
            base.OnCreateView(inflater, container, savedInstanceState);

            //Initializes UI elements
            View view = inflater.Inflate(LayoutResourceId, container, false);

            //If the fragment is being re-initialized, onCreateView will be called with a non-null savedInstanceState.
            //Restore fields from the saved state, if available.
            if (savedInstanceState != null)
            {
                // These keys must match the ones written in OnSaveInstanceState. The recipe is
                // reloaded from the repository by id rather than stored whole in the bundle.
                Recipe = new RecipeRepository().GetById(savedInstanceState.GetString("RecipeId"));
                Scale = savedInstanceState.GetString("Scale");
                RecipeIndex = savedInstanceState.GetInt("RecipeIndex");
            }

            //Set UI labels with text set in Localization.
            ((TextView)view.FindViewById(Resource.Id.lblRecipeMetadataGroupSource)).Text = AppResources.Recipe_Source;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeMetadataGroupServingSize)).Text = AppResources.Recipe_Serving_size;
            ((TextView)view.FindViewById(Resource.Id.lblPreparationTimeLabel)).Text = AppResources.Recipe_Prep_time;
            ((TextView)view.FindViewById(Resource.Id.lblCookingTimeLabel)).Text = AppResources.Recipe_Cook_time;
            // The rating label is only set on tablet, matching the rating visibility handled only
            // on tablet in UpdateFromRecipe.
            if (UI.IsTablet)
            {
                ((TextView)view.FindViewById(Resource.Id.lblRating)).Text = AppResources.Recipe_Rating;
            }
            ((TextView)view.FindViewById(Resource.Id.lblLastMealDateLabel)).Text = AppResources.Recipe_Last_meal;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeIngredientsTitle)).Text = AppResources.Recipe_Ingredients;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeDirectionsTitle)).Text = AppResources.Recipe_Directions;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNotesTitle)).Text = AppResources.Recipe_Notes;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionTitle)).Text = AppResources.Recipe_Nutrition;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionTitleAmountPerServing)).Text = AppResources.Recipe_Amount_per_serving;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionServingSize)).Text = AppResources.Recipe_Nutrition_Serving_size;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionCalories)).Text = AppResources.Recipe_Calories;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionTotalFat)).Text = AppResources.Recipe_Total_Fat;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionSaturatedFat)).Text = AppResources.Recipe_Saturated_Fat;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionCholesterol)).Text = AppResources.Recipe_Cholesterol;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionSodium)).Text = AppResources.Recipe_Sodium;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionTotalCarbohydrate)).Text = AppResources.Recipe_Total_Carbohydrate;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionDietaryFiber)).Text = AppResources.Recipe_Dietary_Fiber;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionSugars)).Text = AppResources.Recipe_Sugars;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionProtein)).Text = AppResources.Recipe_Protein;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionCaloriesUnit)).Text = NutritionFormat.Instance.CaloriesUnit;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionTotalFatUnit)).Text = NutritionFormat.Instance.TotalFatUnit;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionSaturatedFatUnit)).Text = NutritionFormat.Instance.SaturatedFatUnit;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionCholesterolUnit)).Text = NutritionFormat.Instance.CholesterolUnit;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionSodiumUnit)).Text = NutritionFormat.Instance.SodiumUnit;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionTotalCarbohydrateUnit)).Text = NutritionFormat.Instance.TotalCarbohydrateUnit;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionDietaryFiberUnit)).Text = NutritionFormat.Instance.DietaryFiberUnit;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionSugarsUnit)).Text = NutritionFormat.Instance.SugarsUnit;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeNutritionProteinUnit)).Text = NutritionFormat.Instance.ProteinUnit;
            ((TextView)view.FindViewById(Resource.Id.lblRecipePhotosTitle)).Text = AppResources.Recipe_Photos;
            ((TextView)view.FindViewById(Resource.Id.lblRecipeLinkedRecipesTitle)).Text = AppResources.Recipe_Linked_recipes;

            //Scale the Recipe Photo
            if (UI.IsTablet)
            {
                // On tablet the photo view itself is made square.
                ImageView imgRecipePhoto = (ImageView)view.FindViewById(Resource.Id.RecipePhoto_ImageView);
                var lp = imgRecipePhoto.LayoutParameters;
                lp.Width = displayPhotoSizePixels;
                lp.Height = lp.Width;
                imgRecipePhoto.LayoutParameters = lp;
            }
            else
            {
                // On phones the surrounding frame is made square, and the image is placed inside
                // it.
                FrameLayout layout = (FrameLayout)view.FindViewById(Resource.Id.RecipePhoto_FrameLayout);
                var lp = layout.LayoutParameters;
                lp.Width = displayPhotoSizePixels;
                lp.Height = (int)displayPhotoSizePixels;
                layout.LayoutParameters = lp;
            }

            //Add event handler for user touching Recipe Photo.
            view.FindViewById(Resource.Id.RecipePhoto_ImageView).Click += RecipePhoto_Click;
            // The scale label opens the scaling dialog. Ingredient and direction rows toggle their
            // ticked state.
            view.FindViewById(Resource.Id.lblScale).Click += txtScale_Click;
            view.FindViewById<ListView>(Resource.Id.recipeIngredientsListView).ItemClick += Ingredients_ItemClick;
            view.FindViewById<ListView>(Resource.Id.recipeDirectionsListView).ItemClick += Directions_ItemClick;

            //Init grid view item click handler
            view.FindViewById<GridView>(Resource.Id.gridRecipePhotos).ItemClick += RecipePhotos_ItemClick;
            // A tap opens the linked recipe, and a long press offers unlinking it.
            view.FindViewById<GridView>(Resource.Id.gridLinkedRecipes).ItemClick += LinkedRecipe_ItemClick;
            view.FindViewById<GridView>(Resource.Id.gridLinkedRecipes).ItemLongClick += LinkedRecipe_ItemLongClick;

            // The icons are loaded once per view creation. Scroll events then only swap cached
            // instances.
            backCircleDrawable = Android.Support.V4.Content.ContextCompat.GetDrawable(this.Context, Resource.Drawable.ic_arrow_back_circle);
            editCircleDrawable = Android.Support.V4.Content.ContextCompat.GetDrawable(this.Context, Resource.Drawable.pencil_circle);
            editBlackDrawable = Android.Support.V4.Content.ContextCompat.GetDrawable(this.Context, Resource.Drawable.pencil_black);
            shareCircleDrawable = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.ic_share_circle);
            shareBlackDrawable = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.ic_share_black_24dp);

            // Each created view gets its own subscriptions. Scroll, pinch start and pinch scale
            // all go through this fragment.
            svwMain = view.FindViewById<ScaleScrollView>(Resource.Id.RecipeViewSinglePageScrollView);
            svwMain.ScrollChange += SvwMain_ScrollChange;
            svwMain.ScaleBeganEvent += OnZoomBegan;
            svwMain.ScaleEvent += OnZoom;

            // Applies the toolbar state for the starting scroll position right after the scroll
            // view and its handlers are in place.
            SetNavigationBarViewState();

            return view;
        }

        /// <summary>
        /// Called when the Activity is resumed. Initializes the layout.
        /// </summary>
        public override void OnResume()
        {
            // UpdateFromRecipe needs View, so it can only run once OnCreateView has returned a
            // view.
            base.OnResume();

            //Initialize layout components.
            UpdateFromRecipe();
        }

        /// <summary>
        /// The photo bitmap is recycled on every stop and reloaded by UpdateFromRecipe in OnResume.
        /// These two steps must stay paired, or a resumed page shows a recycled bitmap.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();

            //Recycle image bitmap resources
            DisposeImage();
        }

        /// <summary>
        /// Called to ask the fragment to save its current dynamic state, so it can later be reconstructed in a new instance of its process is restarted. 
        /// </summary>
        /// <param name="outState">Bundle in which to place the saved state.</param>
        public override void OnSaveInstanceState(Bundle outState)
        {
            // Recipe must be set by this point, since only its id is saved and the restore path
            // looks it up again.
            outState.PutString("RecipeId", Recipe.Id);
            outState.PutString("Scale", Scale);
            outState.PutInt("RecipeIndex", RecipeIndex);

            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Updates the view with new data
        /// </summary>
        /// <param name="recipe"></param>
        public void UpdateDataAndViews(Recipe recipe, string scale, int recipeIndex)
        {
            // Data is replaced before the views are refreshed, because UpdateFromRecipe reads
            // these properties.
            UpdateData(recipe, scale, recipeIndex);
            UpdateFromRecipe();
        }

        /// <summary>
        /// Update the data of this view
        /// </summary>
        public void UpdateData(Recipe recipe, string scale, int recipeIndex)
        {
            // This does not touch the views. Call UpdateFromRecipe or UpdateScale afterwards to
            // show the new data.
            Recipe = recipe;
            Scale = scale;
            RecipeIndex = recipeIndex;
        }

        #endregion

       
        public void ScrollToTop()
        {
            // Needs the view to be created, as svwMain is assigned in OnCreateView.
            svwMain.ScrollTo(0, 0);
        }

        public void ScrollToVerticalOffset(int verticalOffset)
        {
            // Scrolls only vertically. Pair it with ScrollViewerVerticalScrollOffset to return to
            // a saved position.
            svwMain.ScrollTo(0, verticalOffset);
        }

        #region Handlers

        /// <summary>
        /// Scroll change event. Sets the navigation bar state flags (background colour, icons, etc) 
        /// based on the new scroll distance.
        /// </summary>
        /// <param name="sender">Parent ScrollChange sender.</param>
        /// <param name="e">Parent ScrollChange event arguments.</param>
        private void SvwMain_ScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            // Every scroll offset change recomputes the toolbar state.
            SetNavigationBarViewState();
        }


        #endregion

        #region UI

        /// <summary>
        /// Sets the navigation bar state to the current scroll position
        /// </summary>
        public void SetNavigationBarViewState()
        {
            // This returns without effect until OnCreateView has assigned the scroll view.
            if (svwMain != null)
            {
                SetNavigationBarViewState(svwMain.ScrollY);
            }
        }

        /// <summary>
        /// Sets the navigation bar state to the top of the screen
        /// </summary>
        public void SetNavigationBarViewStateToTop()
        {
            // Forces the photo-visible toolbar state regardless of the actual scroll offset.
            SetNavigationBarViewState(0);
        }

        /// <summary>
        /// Set the view of the navigation bar, including a clear background in the standard top screen
        /// state, a translucent background colour as the recipe photo scrolls off of the screen,
        /// and adding the Recipe Name to the navigation bar when the photo has scrolled off the screen.
        /// The sets the navigation bar and status bar colours, taking into account the translucency of the 
        /// navigation bar.
        /// </summary>
        /// <param name="scrollY"></param>
        private void SetNavigationBarViewState(int scrollY)
        {
            // Don't alter view state on tablet
            if (UI.IsTablet)
                return;

            // toolbarHeight includes the status bar, so both thresholds are measured from the top
            // of the screen rather than from the top of the toolbar.
            var statusBarHeight = UI.GetStatusBarHeight(this.Activity);
            var toolbarHeight = statusBarHeight + UI.GetToolbarHeight(this.Activity);
            // photoToolbarEnd is the scroll offset at which the photo's bottom edge reaches the
            // bottom of the status bar plus toolbar. From there the toolbar is fully opaque.
            var photoToolbarEnd = displayPhotoSizePixels - toolbarHeight;
            // The fade starts one toolbar height earlier. Example: a 1080 px photo, a 72 px status
            // bar and a 168 px toolbar give toolbarHeight 240, photoToolbarEnd 840 and
            // photoToolbarStart 600. scrollY 720 then gives opacity (720 - 600) / 240 = 0.5, below
            // 600 gives 0, and 840 or more gives 1. The span is exactly toolbarHeight, and the
            // interpolation only runs for start <= scrollY < end, so it is never evaluated with a
            // zero span.
            var photoToolbarStart = photoToolbarEnd - toolbarHeight;

            // Add flags

            // Photo mostly visible: less than half completed scrolled off screen
            var atTop = scrollY < photoToolbarStart;

            // Photo fading: more than half scrolled off, but top of photo still visible
            var photoFade = scrollY >= photoToolbarStart && scrollY < photoToolbarEnd;

            // Photo fully gone: top of the photo is scrolled off the screen
            var pastPhoto = scrollY >= photoToolbarEnd;

            // Add flags based on the current scroll position
            // This determines if the toolbar background colour is fully transparent, opaque, 
            // or partially tranlucent based on the opacity level.
            var opacityLevel = (atTop) ? 0 : ((pastPhoto) ? 1 :
                Math.Max(Math.Min((float)(scrollY - photoToolbarStart) / (photoToolbarEnd - photoToolbarStart), 1), 0));


            // Adjust top background gradient
            RecipeViewPage.LnrToolbarBackgroundGradient.Visibility = atTop ? ViewStates.Visible : ViewStates.Gone;

            // Set toolbar background colour from opaque to transparent
            RecipeViewPage.Toolbar.Background = (atTop) ? 
                new ColorDrawable(Android.Graphics.Color.Transparent) :
                new ColorDrawable(UI.WithOpacity(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.TranslucentPrimary)), opacityLevel));

            // Recipe title as toolbar title on scroll
            if (photoFade || pastPhoto)
            {
                // The title text uses the same opacity as the background, so it fades in alongside
                // it.
                RecipeViewPage.SupportActionBar.Title = Recipe.Title;
                RecipeViewPage.Toolbar.SetTitleTextColor(UI.WithOpacity(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.Primary)), opacityLevel));
                
            }
            else
                RecipeViewPage.SupportActionBar.Title = string.Empty;

            // Light navigation bar:
            // Use white icons while the toolbar overlaps the picture at the top (not enough contrast with black icons)
            var whiteIconsNav = atTop;
            // Light status bar flags only exist from API 23. Older versions keep their default
            // status bar icons.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                if (whiteIconsNav)
                    AppTheme.Instance.DisableLightStatusBar(this.Activity);

                else
                    AppTheme.Instance.SetDefaultLightStatusBar(this.Activity);
            }

            // Passing 0 restores the theme's default up indicator once the photo is no longer
            // behind the toolbar.
            if (atTop)
                this.RecipeViewPage.SupportActionBar.SetHomeAsUpIndicator(backCircleDrawable);
            else
                this.RecipeViewPage.SupportActionBar.SetHomeAsUpIndicator(0);

            // Change menu icon color when the photo is showing
            if (this.RecipeViewPage.EditMenuItem != null)
            {
                // Circle icons are used over the photo and flat icons once the toolbar has a
                // background.
                this.RecipeViewPage.EditMenuItem.SetIcon(atTop ? editCircleDrawable : editBlackDrawable);

                // The tint must be cleared when switching back to the circle icon, or the circle
                // drawable would keep the primary-colour tint.
                if (atTop)
                    this.RecipeViewPage.EditMenuItem.Icon.ClearColorFilter();
                else
                    this.RecipeViewPage.EditMenuItem.Icon.SetColorFilter(AppTheme.Instance.PrimaryColour, PorterDuff.Mode.SrcAtop);
            }

            if (this.RecipeViewPage.ShareMenuItem != null)
            {
                this.RecipeViewPage.ShareMenuItem.SetIcon(atTop ? shareCircleDrawable : shareBlackDrawable);

                if (atTop)
                    this.RecipeViewPage.ShareMenuItem.Icon.ClearColorFilter();
                else
                    this.RecipeViewPage.ShareMenuItem.Icon.SetColorFilter(AppTheme.Instance.PrimaryColour, PorterDuff.Mode.SrcAtop);
            }
        }

        /// <summary>
        /// Gets the RecipeViewTabId that corresponds to the SubFragment of RecipeViewPageFragment which uses this TabId.
        /// </summary>
        /// <returns>RecipeViewTabId</returns>
        public RecipeViewTabId GetRecipeViewTabId()
        {
            // This page always reports the Recipe tab.
            return RecipeViewTabId.Recipe;
        }

        /// <summary>
        /// Event handler for user touching Recipe Photo
        /// </summary>
        private void RecipePhoto_Click(object sender, EventArgs e)
        {
            // Tapping the header does nothing for a recipe without a photo, because the default
            // image is shown instead.
            if (this.Recipe.Photo != null)
            {
                this.RecipeViewPage.ShowRecipePhoto(this.Recipe.Photo);
            }
        }

        /// <summary>
        /// Event handler for user touching Scale.
        /// </summary>
        private void txtScale_Click(object sender, EventArgs e)
        {
            // Passes the recipe's own serving size along with the current Scale, so the dialog can
            // show the scaled result.
            RecipeScaleDialog.Show(Activity, Recipe.ServingSize, Scale, true);
        }

        /// <summary>
        /// Event handler for user clicking Ingredients list item.
        /// </summary>
        private void Ingredients_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Tick state is kept in RecipeViewStateCollection, keyed by recipe and position, not
            // in the adapter. The adapter is refilled from that state after each toggle.
            RecipeViewStateCollection.Instance.ToggleIngredientState(this.Recipe, e.Position);
            ((Adapters.RecipeIngredientsAdapter)((ListView)sender).Adapter).UpdateDataSet(SelectableScaledIngredients);
        }

        /// <summary>
        /// Event handler for user clicking Directions list item.
        /// </summary>
        private void Directions_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Same pattern as ingredients. The position indexes the directions list as built by
            // SelectableDirections.
            RecipeViewStateCollection.Instance.ToggleDirectionState(this.Recipe, e.Position);
            ((Adapters.RecipeDirectionsAdapter)((ListView)sender).Adapter).UpdateDataSet(SelectableDirections);
        }

        /// <summary>
        /// User clicked RecipePhoto
        /// </summary>
        private void RecipePhotos_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            //Show the selected photo.
            this.RecipeViewPage.ShowRecipePhoto(this.Recipe.Photos[e.Position]);
        }

        /// <summary>
        /// User clicked LinkedRecipe
        /// </summary>
        private void LinkedRecipe_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            //Launch the linked recipe.
            this.RecipeViewPage.ViewRecipe(Recipe.LinkedRecipes[e.Position], Recipe.LinkedRecipes.Select(r => r.Id).ToList());
        }

        /// <summary>
        /// User long clicked LinkedRecipe
        /// </summary>
        private void LinkedRecipe_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            //Show context menu with an option to unlink the linked recipe.
            this.RecipeViewPage.ShowUnlinkRecipeContextMenu(e.View, Recipe.LinkedRecipes[e.Position]);
        }


        /// <summary>
        /// Updates the individual UI elements based on the Recipe attribute state
        /// </summary>
        public void UpdateFromRecipe()
        {
            //Always dispose of image before adding new one
            DisposeImage();

            //Set recipe photo or default. Always set this, since they will be recycled.
            var recipePhoto = (ImageView)View.FindViewById(Resource.Id.RecipePhoto_ImageView);
            // DisposeImage runs first, so the previous decoded photo is released before a new one
            // is decoded at displayPhotoSizePixels in ARGB_8888.
            if (this.Recipe.Photo != null)
            {
                ImageUtils.SetImageViewBitmapFromData(recipePhoto, this.Recipe.Photo, displayPhotoSizePixels, Bitmap.Config.Argb8888);
            }
            else
            {
                recipePhoto.SetImageBitmap((Bitmap)Recipe.DefaultLargeImage);
            }

            //Only show recipe photo container on phones, for the parallax effect.
            if (!UI.IsTablet)
            {
                // Invisible rather than Gone keeps the header's space. The content below then
                // stays at the offset that the toolbar fade thresholds assume.
                View.FindViewById(Resource.Id.RecipeHeader_LinearLayout).Visibility = Recipe.Photo != null ? ViewStates.Visible : ViewStates.Invisible;
            }

            //Set recipe title
            ((TextView)View.FindViewById(Resource.Id.LblTitle)).Text = Recipe.Title;
            // Categories are hidden when their joined string is empty, and collections when the
            // list has no items.
            View.FindViewById<TextView>(Resource.Id.lblCourseAndCategories).Text = Recipe.CourseAndCategoriesList;
            View.FindViewById(Resource.Id.lblCourseAndCategories).Visibility = !string.IsNullOrEmpty(Recipe.CourseAndCategoriesList) ? ViewStates.Visible : ViewStates.Gone;
            View.FindViewById<TextView>(Resource.Id.lblCollections).Text = Recipe.CollectionsList;
            View.FindViewById(Resource.Id.lblCollections).Visibility = Recipe.Collections.Any() ? ViewStates.Visible : ViewStates.Gone;

            //Set recipe metadata if defined
            View.FindViewById(Resource.Id.lblRecipeMetadataGroupSource).Visibility = Recipe.HasSource ? ViewStates.Visible : ViewStates.Gone;
            View.FindViewById(Resource.Id.lblSource).Visibility = Recipe.HasSource ? ViewStates.Visible : ViewStates.Gone;
            // The source becomes a tappable link only when it passes the HTTP URL check.
            if (GarnoLio.Core.Common.Utils.IsValidHttpUrl(Recipe.Source))
            {
                View.FindViewById<TextView>(Resource.Id.lblSource).AutoLinkMask = Android.Text.Util.MatchOptions.WebUrls;
            }
            View.FindViewById<TextView>(Resource.Id.lblSource).Text = Recipe.Source;

            // When scaling yields an empty string, the serving size line is hidden.
            View.FindViewById<TextView>(Resource.Id.lblServingSize).Text = Recipe.ScaledServingSize(Scale);
            View.FindViewById(Resource.Id.lblServingSize).Visibility = !string.IsNullOrEmpty(Recipe.ScaledServingSize(Scale)) ? ViewStates.Visible : ViewStates.Gone;
            // Bold marks a serving size that differs from the default scale.
            View.FindViewById<TextView>(Resource.Id.lblServingSize).SetTypeface(null, !RecipeScaler.IsDefaultScale(Scale) ? TypefaceStyle.Bold : TypefaceStyle.Normal);

            // The scale label uses the same bold rule so both read as scaled together.
            View.FindViewById<TextView>(Resource.Id.lblScale).SetTypeface(null, !RecipeScaler.IsDefaultScale(Scale) ? TypefaceStyle.Bold : TypefaceStyle.Normal);
            View.FindViewById<TextView>(Resource.Id.lblScale).Text = RecipeScaler.AdjustServingSizeLabel(Scale);

            // Each time row hides its label together with its value.
            View.FindViewById(Resource.Id.lblPreparationTimeLabel).Visibility = Recipe.HasPreparationTime ? ViewStates.Visible : ViewStates.Gone;
            View.FindViewById(Resource.Id.lblPreparationTime).Visibility = Recipe.HasPreparationTime ? ViewStates.Visible : ViewStates.Gone;
            View.FindViewById<TextView>(Resource.Id.lblPreparationTime).Text = Formatting.FormatTime(Recipe.PreparationTime);

            View.FindViewById(Resource.Id.lblCookingTimeLabel).Visibility = Recipe.HasCookingTime ? ViewStates.Visible : ViewStates.Gone;
            View.FindViewById(Resource.Id.lblCookingTime).Visibility = Recipe.HasCookingTime ? ViewStates.Visible : ViewStates.Gone;
            View.FindViewById<TextView>(Resource.Id.lblCookingTime).Text = Formatting.FormatTime(Recipe.CookingTime);

            //Tablet only
            if (UI.IsTablet)
            {
                // Rating rows are toggled only on tablet.
                View.FindViewById(Resource.Id.lblRating).Visibility = Recipe.HasRating ? ViewStates.Visible : ViewStates.Gone;
                View.FindViewById(Resource.Id.lnrRating).Visibility = Recipe.HasRating ? ViewStates.Visible : ViewStates.Gone;
            }
            // The rating value is set on both layouts, so recipeRatingBar has to exist in each.
            View.FindViewById<RatingBar>(Resource.Id.recipeRatingBar).Rating = (float)Recipe.Rating;

            // The last meal date follows the same label-and-value pairing as the time rows.
            View.FindViewById(Resource.Id.lblLastMealDateLabel).Visibility = Recipe.HasLastMealDate ? ViewStates.Visible : ViewStates.Gone;
            View.FindViewById(Resource.Id.lblLastMealDate).Visibility = Recipe.HasLastMealDate ? ViewStates.Visible : ViewStates.Gone;
            View.FindViewById<TextView>(Resource.Id.lblLastMealDate).Text = Recipe.LastMealDate;

            //Set ingredients
            ListView ingredientsList = View.FindViewById<ListView>(Resource.Id.recipeIngredientsListView);
            // The adapter is created once, with the zoomed size at that moment. Later refreshes
            // only swap data, and later zoom changes go through UpdateFontSizes.
            if (ingredientsList.Adapter == null)
            {
                ingredientsList.Adapter = new Adapters.RecipeIngredientsAdapter(Activity, SelectableScaledIngredients, ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            }
            else
            {
                ((Adapters.RecipeIngredientsAdapter)ingredientsList.Adapter).UpdateDataSet(SelectableScaledIngredients);
            }

            //Set directions
            ListView directionsList = View.FindViewById<ListView>(Resource.Id.recipeDirectionsListView);
            // Directions reuse their adapter in the same way as ingredients.
            if (directionsList.Adapter == null)
            {
                directionsList.Adapter = new Adapters.RecipeDirectionsAdapter(Activity, SelectableDirections, ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            }
            else
            {
                ((Adapters.RecipeDirectionsAdapter)directionsList.Adapter).UpdateDataSet(SelectableDirections);
            }

            //Set notes
            View.FindViewById(Resource.Id.lnrRecipeNotes).Visibility = !string.IsNullOrEmpty(Recipe.Notes) ? ViewStates.Visible : ViewStates.Gone;
            ListView listView = View.FindViewById<ListView>(Resource.Id.recipeNotesListView);
            // Trailing blank lines are dropped so the notes list doesn't end in empty rows.
            // Visibility above is decided on the raw Notes string, not on these trimmed lines.
            var notes = Recipe.NotesAsLines.RemoveTrailingBlankLines().ToList();
            if (listView.Adapter == null)
            {
                listView.Adapter = new Adapters.RecipeNotesAdapter(Activity, notes, ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            }
            else
            {
                ((Adapters.RecipeNotesAdapter)listView.Adapter).UpdateDataSet(notes);
            }

            //Set nutrition
            View.FindViewById(Resource.Id.lnrRecipeNutrition).Visibility = Recipe.HasNutrition ? ViewStates.Visible : ViewStates.Gone;
            // Amounts are set whether or not they are shown. The visibility calls below decide
            // which rows appear.
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionServingSizeAmount).Text = Recipe.NutServingSize;
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionCaloriesAmount).Text = NutritionFormat.FormatNutritionValue(Recipe.NutCalories);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTotalFatAmount).Text = NutritionFormat.FormatNutritionValue(Recipe.NutTotalFat);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSaturatedFatAmount).Text = NutritionFormat.FormatNutritionValue(Recipe.NutSaturatedFat);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionCholesterolAmount).Text = NutritionFormat.FormatNutritionValue(Recipe.NutCholesterol);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSodiumAmount).Text = NutritionFormat.FormatNutritionValue(Recipe.NutSodium);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTotalCarbohydrateAmount).Text = NutritionFormat.FormatNutritionValue(Recipe.NutTotalCarbohydrate);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionDietaryFiberAmount).Text = NutritionFormat.FormatNutritionValue(Recipe.NutDietaryFiber);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSugarsAmount).Text = NutritionFormat.FormatNutritionValue(Recipe.NutSugars);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionProteinAmount).Text = NutritionFormat.FormatNutritionValue(Recipe.NutProtein);

            //Only show individual items where a value exists
            SetNutritionVisibility(Recipe.NutServingSize, View, Resource.Id.lblRecipeNutritionServingSize, Resource.Id.lblRecipeNutritionServingSizeAmount);
            // Nullable values hide their row only when null. A value of zero is still shown with
            // its unit.
            SetNutritionVisibility(Recipe.NutCalories, View, Resource.Id.lblRecipeNutritionCalories, Resource.Id.lblRecipeNutritionCaloriesAmount, Resource.Id.lblRecipeNutritionCaloriesUnit);
            SetNutritionVisibility(Recipe.NutTotalFat, View, Resource.Id.lblRecipeNutritionTotalFat, Resource.Id.lblRecipeNutritionTotalFatAmount, Resource.Id.lblRecipeNutritionTotalFatUnit);
            SetNutritionVisibility(Recipe.NutSaturatedFat, View, Resource.Id.lblRecipeNutritionSaturatedFat, Resource.Id.lblRecipeNutritionSaturatedFatAmount, Resource.Id.lblRecipeNutritionSaturatedFatUnit);
            SetNutritionVisibility(Recipe.NutCholesterol, View, Resource.Id.lblRecipeNutritionCholesterol, Resource.Id.lblRecipeNutritionCholesterolAmount, Resource.Id.lblRecipeNutritionCholesterolUnit);
            SetNutritionVisibility(Recipe.NutSodium, View, Resource.Id.lblRecipeNutritionSodium, Resource.Id.lblRecipeNutritionSodiumAmount, Resource.Id.lblRecipeNutritionSodiumUnit);
            SetNutritionVisibility(Recipe.NutTotalCarbohydrate, View, Resource.Id.lblRecipeNutritionTotalCarbohydrate, Resource.Id.lblRecipeNutritionTotalCarbohydrateAmount, Resource.Id.lblRecipeNutritionTotalCarbohydrateUnit);
            SetNutritionVisibility(Recipe.NutDietaryFiber, View, Resource.Id.lblRecipeNutritionDietaryFiber, Resource.Id.lblRecipeNutritionDietaryFiberAmount, Resource.Id.lblRecipeNutritionDietaryFiberUnit);
            SetNutritionVisibility(Recipe.NutSugars, View, Resource.Id.lblRecipeNutritionSugars, Resource.Id.lblRecipeNutritionSugarsAmount, Resource.Id.lblRecipeNutritionSugarsUnit);
            SetNutritionVisibility(Recipe.NutProtein, View, Resource.Id.lblRecipeNutritionProtein, Resource.Id.lblRecipeNutritionProteinAmount, Resource.Id.lblRecipeNutritionProteinUnit);

            //Set recipe photos gallery
            View.FindViewById(Resource.Id.lnrRecipePhotos).Visibility = Recipe.Photos.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
            // Grid positions map directly onto Recipe.Photos, which the photo tap handler indexes.
            GridView galleryGrid = View.FindViewById<GridView>(Resource.Id.gridRecipePhotos);
            if (galleryGrid.Adapter == null)
            {
                galleryGrid.Adapter = new Adapters.RecipePhotosAdapter(Activity, Recipe.Photos);
            }
            else
            {
                ((Adapters.RecipePhotosAdapter)galleryGrid.Adapter).UpdateDataSet(Recipe.Photos);
            }

            //Set linked recipes
            View.FindViewById(Resource.Id.lnrLinkedRecipes).Visibility = Recipe.LinkedRecipeIds.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
            // The linked recipes grid is built from LinkedRecipes. Tap and long press handlers
            // index that same list by position.
            GridView linkedRecipesGrid = View.FindViewById<GridView>(Resource.Id.gridLinkedRecipes);
            if (linkedRecipesGrid.Adapter == null)
            {
                linkedRecipesGrid.Adapter = new Adapters.RecipeListAdapter(Activity, Recipe.LinkedRecipes.ToSelectableObjectList(), RecipeListViewSize.Small);
            }
            else
            {
                ((Adapters.RecipeListAdapter)linkedRecipesGrid.Adapter).UpdateDataSet(Recipe.LinkedRecipes.ToSelectableObjectList());
            }
        }

        /// <summary>
        /// Sets the Nutrition "subview" for the single key/value items
        /// </summary>
        private void SetNutritionVisibility(string value, View view, int labelId, int amountId)
        {
            // Serving size is free text and has no unit label, so an empty string hides it as well
            // as null.
            var visibility = !string.IsNullOrEmpty(value) ? ViewStates.Visible : ViewStates.Gone;

            view.FindViewById(labelId).Visibility = visibility;
            view.FindViewById(amountId).Visibility = visibility;
        }

        private void SetNutritionVisibility(double? value, View view, int labelId, int amountId, int unitId)
        {
            // Every numeric nutrition row has three views: label, amount and unit. All three share
            // one visibility.
            var visibility = value != null ? ViewStates.Visible : ViewStates.Gone;

            view.FindViewById(labelId).Visibility = visibility;
            view.FindViewById(amountId).Visibility = visibility;
            view.FindViewById(unitId).Visibility = visibility;
        }

        /// <summary>
        /// Manually dispose of Image bitmap resouces
        /// </summary>
        private void DisposeImage()
        {
            var image = (ImageView)View.FindViewById(Resource.Id.RecipePhoto_ImageView);

            // The default large image is never recycled, because UpdateFromRecipe hands it out
            // again for any recipe without a photo.
            if (image.Drawable != null && (BitmapDrawable)image.Drawable != null && ((BitmapDrawable)image.Drawable).Bitmap != null &&
                        ((BitmapDrawable)image.Drawable).Bitmap != Recipe.DefaultLargeImage)
            {
                // Only a bitmap decoded for this recipe's own photo reaches this point.
                image.RecycleBitmap();
            }
        }

        /// <summary>
        /// Initialize state of the fragment when the user begins a Zoom event.
        /// </summary>
        protected void OnZoomBegan()
        {
            // Zoom handling is forwarded to the activity, which owns ZoomLevel. This fragment only
            // redraws text in UpdateFontSizes.
            RecipeViewPage.OnZoomBegan();
        }

        /// <summary>
        /// Update the view for the given zoom factor
        /// </summary>
        protected void OnZoom(float scaleFactor)
        {
            // The scale factor comes straight from the pinch gesture in ScaleScrollView.
            RecipeViewPage.OnZoom(scaleFactor);
        }

        /// <summary>
        /// Update all text in views that can be zoomed, for example section calls.
        /// </summary>
        public void UpdateFontSizes()
        {
            // Only section titles, list rows and nutrition text follow the zoom. Title, metadata
            // and grids keep their layout sizes.
            View.FindViewById<TextView>(Resource.Id.lblRecipeIngredientsTitle).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);

            var ingredientsList = View.FindViewById<ListView>(Resource.Id.recipeIngredientsListView);
            // Adapters exist only after UpdateFromRecipe has run, so the lists are skipped if zoom
            // arrives first.
            if (ingredientsList.Adapter != null)
            {
                ((Adapters.RecipeIngredientsAdapter)ingredientsList.Adapter).UpdateTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            }

            View.FindViewById<TextView>(Resource.Id.lblRecipeDirectionsTitle).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);

            var directionsList = View.FindViewById<ListView>(Resource.Id.recipeDirectionsListView);
            if (directionsList.Adapter != null)
            {
                ((Adapters.RecipeDirectionsAdapter)directionsList.Adapter).UpdateTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            }

            View.FindViewById<TextView>(Resource.Id.lblRecipeNotesTitle).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);

            var notesList = View.FindViewById<ListView>(Resource.Id.recipeNotesListView);
            if (notesList.Adapter != null)
            {
                ((Adapters.RecipeNotesAdapter)notesList.Adapter).UpdateTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            }

            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTitle).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipePhotosTitle).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeLinkedRecipesTitle).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTitleAmountPerServing).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionServingSize).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionCalories).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTotalFat).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSaturatedFat).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionCholesterol).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSodium).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTotalCarbohydrate).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionDietaryFiber).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSugars).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionProtein).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionServingSizeAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionCaloriesAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTotalFatAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSaturatedFatAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionCholesterolAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSodiumAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTotalCarbohydrateAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionDietaryFiberAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSugarsAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionProteinAmount).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionCaloriesUnit).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTotalFatUnit).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSaturatedFatUnit).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionCholesterolUnit).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSodiumUnit).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionTotalCarbohydrateUnit).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionDietaryFiberUnit).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionSugarsUnit).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
            View.FindViewById<TextView>(Resource.Id.lblRecipeNutritionProteinUnit).SetTextSize(ComplexUnitType.Sp, ZoomedMediumFontSizeSP);
        }

        /// <summary>
        /// Updates the recipes view based scale. Updates the UI. 
        /// </summary>
        public void UpdateScale()
        {
            // Scale must already be updated through UpdateData. This only re-renders everything
            // from the current values.
            UpdateFromRecipe();
        }

        /// <summary>
        /// Refreshes the linked recipes portion of the view.
        /// </summary>
        public void UpdateLinkedRecipes()
        {
            // The linked recipes section sits at the end of the page. Scrolling to the bottom
            // after the refresh keeps newly linked items in view.
            UpdateFromRecipe();
            //Automatically scroll down so that any new linked recipes aren't added off-screen.
            View.FindViewById<ScrollView>(Resource.Id.RecipeViewSinglePageScrollView).FullScroll(FocusSearchDirection.Down);
        }
        #endregion

        #endregion
    }
}
