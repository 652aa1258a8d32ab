/*
 * Android activity that shows a swipeable run of recipes and applies toolbar and overflow actions
 * to whichever recipe is on screen. The static ViewRecipe overloads trim the list of recipe ids
 * and scales to fit available memory and pass them as serialized navigation parameters. OnCreate
 * reads those parameters back through LoadState and builds a fragment pager adapter from them. The
 * current page comes from viewPagerSelectedIndex, which PageSelected updates. When scrolling
 * settles on pager index 0 or 2, the adapter is asked to move its window and the pager jumps back
 * to index 1. Two timers run alongside: one fades out the previous/next buttons, and one adds the
 * settled recipe to the recently viewed list after a delay. The dialog listener interfaces let
 * dialogs call back into the page, and those callbacks act on the current recipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.DataModel;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Recipe viewer activity. Besides its own buttons, it receives results from the message box,
    /// scale, share, link and add-to-cookbook dialogs, and it handles window insets for the phone
    /// layout's coordinator layout.
    /// </summary>
    [Activity]
    public class RecipeViewPage : BasePage, 
        IMessageBoxDialogListener,
        IRecipeScaleDialogListener, 
        IShareRecipeDialogListener, 
        IRecipeLinkDialogListener,
        IAddToCookbookDialogListener, 
        Android.Views.View.IOnApplyWindowInsetsListener
    {
        /// <summary>
        /// Highest text zoom level. Levels 0 to 3 match the four entries of the text size menu, and
        /// OnZoom ignores any level outside this range.
        /// </summary>
        public const int MaxZoomLevel = 3;

        /// <summary>
        /// Item id of the single entry in the unlink popup, checked in its click handler.
        /// </summary>
        const int MENU_ITEM_UNLINK_RECIPE = 0;
        /// <summary>
        /// Free memory threshold in MB. Below it, ViewRecipe passes only the chosen recipe instead
        /// of a list to swipe through.
        /// </summary>
        const int MinimumMBMemoryForMultipleRecipeViewing = 64;

        /// <summary>
        /// Tag given to the delete confirmation so MessageBoxDialogDismissed can recognise its
        /// result.
        /// </summary>
        const string dialogDeleteRecipe = "DeleteRecipe";
        const string dialogShareRecipe = "ShareRecipe";

        /// <summary>
        /// Start position taken from the navigation parameters. It is used only when there is no
        /// saved instance state.
        /// </summary>
        int initialRecipeIndex;
        /// <summary>
        /// Ids of the recipes that can be swiped through, in order, with recipeScales holding a
        /// scale for each one. ViewRecipe fills any missing scales with nulls so both lists have
        /// the same length.
        /// </summary>
        List<string> recipeIds;
        List<string> recipeScales;

        /// <summary>
        /// Zoom level captured when a pinch starts. OnZoom adds its offset to this value, not to
        /// the live level, so repeated events in one gesture do not add up.
        /// </summary>
        int ZoomLevelAtManipulationStarted;

        public Android.Webkit.WebView printingWebView { get; set; }
        LinearLayout lnrToolbarBackgroundGradient;
        Android.Support.V7.Widget.Toolbar toolbar;
        ImageButton btnFavourites;
        ImageButton btnTextSize;
        ImageButton btnOverflow;
        ImageButton btnPrevRecipe;
        ImageButton btnNextRecipe;
        RecipeViewFragmentPagerAdapter viewPagerAdapter;
        ViewPager viewPager;

        /// <summary>
        /// Pager position of the selected page, set by PageSelected. It indexes the adapter's page
        /// view array, not recipeIds.
        /// </summary>
        int viewPagerSelectedIndex;
        /// <summary>
        /// Timer that fades out the previous/next buttons; it is replaced each time the buttons are
        /// shown again.
        /// </summary>
        System.Threading.Timer hideNextPrevRecipeButtonsTimer;
        /// <summary>
        /// Pending delayed add to the recently viewed list. It is null when nothing is scheduled.
        /// </summary>
        System.Threading.Timer addCurrentRecipeToRecentlyViewRecipesTimer;

        /// <summary>
        /// The first OnResume comes straight after OnCreate, which has already loaded the recipe,
        /// so this flag lets that first resume skip the reload.
        /// </summary>
        bool isInitialLoad = true;

        /// <summary>
        /// Stored in AppSettings, so the text size is kept across recipe pages and later launches.
        /// </summary>
        public int ZoomLevel 
        {
            get => AppSettings.RecipeViewZoomLevel;
            set => AppSettings.RecipeViewZoomLevel = value;
        }

        public int LayoutResourceId 
        {
            get 
            {
                if (UI.IsTablet)
                    return Resource.Layout.RecipeViewPageTablet;
                else
                    return Resource.Layout.RecipeViewPage;
            }
        }

        /// <summary>
        /// Page view for the selected pager index. It is null while the adapter does not exist or
        /// when the index is past the end of the adapter's array, and callers such as Recipe and
        /// Scale pass that null on.
        /// </summary>
        RecipeViewSinglePageView currentRecipeViewPageView
        {
            get
            {
                if (viewPagerAdapter == null)
                    return null;

                if (viewPagerSelectedIndex >= viewPagerAdapter.RecipeViewSinglePageViews.Length)
                    return null;

                return viewPagerAdapter.RecipeViewSinglePageViews[viewPagerSelectedIndex];
            }
        }

        public Recipe Recipe => currentRecipeViewPageView?.Recipe;

        public string Scale => currentRecipeViewPageView?.Scale;

        /// <summary>
        /// Unlike Recipe and Scale, this property has no null check, so a current page view must
        /// exist when it is read, as it is in OnSaveInstanceState.
        /// </summary>
        public int RecipeIndex => currentRecipeViewPageView.RecipeIndex;
        public LinearLayout LnrToolbarBackgroundGradient => lnrToolbarBackgroundGradient;
        public Android.Support.V7.Widget.Toolbar Toolbar => toolbar;
        public Android.Support.V7.View.Menu.MenuItemImpl ShareMenuItem { get; set; }
        public Android.Support.V7.View.Menu.MenuItemImpl EditMenuItem { get; set; }

        /// <summary>
        /// Drawable for the favourites button, chosen from the current recipe's IsFavourite flag.
        /// It needs a non-null Recipe.
        /// </summary>
        Android.Graphics.Drawables.Drawable FavouriteButtonImage
        {
            get
            {
                int resourceId = (Recipe.IsFavourite) ? Resource.Drawable.favourite_selected_icon : Resource.Drawable.favourite_icon;
                return ContextCompat.GetDrawable(this, resourceId);
            }
        }

        /// <summary>
        /// Opens a single recipe: index 0, a one-item list and no scales.
        /// </summary>
        public static void ViewRecipe(Activity activity, string recipeId)
        {
            ViewRecipe(activity, 0, new List<string> { recipeId }, null);
        }

        /// <summary>
        /// The recipe id is looked up in the given list. If it is absent, IndexOf yields -1, so
        /// recipeId must be in recipeIds.
        /// </summary>
        public static void ViewRecipe(Activity activity, string recipeId, List<string> recipeIds)
        {
            ViewRecipe(activity, recipeIds.IndexOf(recipeId), recipeIds, null);
        }

        /// <summary>
        /// Shared entry point for the overloads. It normalises the scales, limits the lists to what
        /// memory allows, and navigates with the resulting index, ids and scales.
        /// </summary>
        public static void ViewRecipe(Activity activity, int recipeIndex, List<string> recipeIds, List<string> recipeScales)
        {
            // A null scale list becomes a list of nulls of the same length, so the index lookups
            // below line up. For example, 5 ids give 5 null scales.
            if (recipeScales == null)
                recipeScales = new string[recipeIds.Count].ToList();

            // With enough memory, GetMaximumAllowedRecipeIds can shrink the lists and move the
            // index so it still points at the same recipe within the shorter list.
            if (LocalUtils.HasMimimumMBMemory(MinimumMBMemoryForMultipleRecipeViewing))
            {
                RecipeViewDataModel.GetMaximumAllowedRecipeIds(recipeIndex, recipeIds, recipeScales, out recipeIndex, out recipeIds, out recipeScales);
            }
            else
            {
                // Only viewing single recipe
                recipeIds = new List<string> { recipeIds[recipeIndex] };
                recipeScales = new List<string> { recipeScales[recipeIndex] };
                // The lists now hold one entry, so index 0 is the chosen recipe. For example,
                // index 3 of 10 ids becomes index 0 of [ids[3]].
                recipeIndex = 0;
            }

            // LoadState later deserializes this same parameter type from the intent's "Params"
            // extra.
            NavigationHelper.Navigate(
                activity,
                typeof(RecipeViewPage),
                ParameterSerializer.Serialize(
                    new RecipeViewPageNavigationParameters
                    {
                        RecipeIndex = recipeIndex,
                        RecipeIds = recipeIds,
                        RecipeScales = recipeScales
                    }));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(LayoutResourceId);
            // The layout's toolbar becomes the support action bar, which gives OnCreateOptionsMenu
            // a menu and UpdateRecipeRelatedViews a title.
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.Toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Only the phone layout registers the insets listener. OnApplyWindowInsets returns the
            // insets unchanged and does not let the coordinator layout apply them itself.
            if (!UI.IsTablet)
                FindViewById<Android.Support.Design.Widget.CoordinatorLayout>(Resource.Id.CoordinatorLayout).SetOnApplyWindowInsetsListener(this);

            if (AppSettings.KeepScreenOn)
                Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            // Tints the action buttons with the theme's primary colour, then wires each one to its
            // handler.
            FindViewById<ImageButton>(Resource.Id.BtnAddToShoppingList).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.BtnMealPlanner).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.BtnPrint).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.BtnFavourites).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.BtnTextSize).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.BtnOverflow).SetColorFilter(AppTheme.Instance.PrimaryColour);
            FindViewById<ImageButton>(Resource.Id.BtnAddToShoppingList).Click += AddToShoppingList_Click;
            FindViewById<ImageButton>(Resource.Id.BtnMealPlanner).Click += AddToMealPlanner_Click;
            FindViewById<ImageButton>(Resource.Id.BtnPrint).Click += Print_Click;
            FindViewById<ImageButton>(Resource.Id.BtnFavourites).Click += ToggleFavourite_Click;
            FindViewById<ImageButton>(Resource.Id.BtnTextSize).Click += TextSize_Click;
            FindViewById<ImageButton>(Resource.Id.BtnOverflow).Click += Overflow_Click;
            FindViewById<ImageButton>(Resource.Id.BtnPrevRecipe).Click += PrevRecipe_Click;
            FindViewById<ImageButton>(Resource.Id.BtnNextRecipe).Click += NextRecipe_Click;
            
            // Keeps references used later to set visibility and alpha, swap the favourite image
            // and anchor popups.
            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.Toolbar);
            lnrToolbarBackgroundGradient = FindViewById<LinearLayout>(Resource.Id.LnrToolbarBackgroundGradient);
            btnFavourites = FindViewById<ImageButton>(Resource.Id.BtnFavourites);
            btnTextSize = FindViewById<ImageButton>(Resource.Id.BtnTextSize);
            btnOverflow = FindViewById<ImageButton>(Resource.Id.BtnOverflow);
            btnPrevRecipe = FindViewById<ImageButton>(Resource.Id.BtnPrevRecipe);
            btnNextRecipe = FindViewById<ImageButton>(Resource.Id.BtnNextRecipe);

            // Must run before the adapter is built, because it fills recipeIds and recipeScales.
            LoadState(Intent.GetStringExtra("Params"));
            // After recreation, the bundle carries the RecipeIndex saved by OnSaveInstanceState,
            // so the same recipe reopens instead of the original start position.
            int whichRecipeIndexToLoad = bundle != null ? bundle.GetInt("CurrentRecipeIndex") : initialRecipeIndex;

            // Create the view pages
            viewPagerAdapter = new RecipeViewFragmentPagerAdapter(SupportFragmentManager, whichRecipeIndexToLoad, recipeIds, recipeScales);
            // Initial pages are built before the adapter is attached, so InitialItemIndex is valid
            // when SetCurrentItem runs below.
            viewPagerAdapter.CreateInitialRecipes();

            viewPager = FindViewById<ViewPager>(Resource.Id.ViewPager);
            viewPager.Adapter = viewPagerAdapter;
            // Keeps up to two pages on each side of the current one alive. When the pager sits at
            // index 1 with pages 0 to 2, none are released.
            viewPager.OffscreenPageLimit = 2;
            // PageSelected tracks the index. PageScrollStateChanged does the window shifting and
            // refreshes once a swipe settles.
            viewPager.PageSelected += ViewPager_PageSelected;
            viewPager.PageScrollStateChanged += ViewPager_PageScrollStateChanged;
            // Jumps to the adapter's starting page without animation, so the user never sees the
            // pages slide past.
            viewPager.SetCurrentItem(viewPagerAdapter.InitialItemIndex, false);

            // On phones the main photo frame's height is set to the screen width in pixels.
            if (!UI.IsTablet)
            {
                ViewGroup.LayoutParams layoutParams;

                var imgMainPhoto = FindViewById<FrameLayout>(Resource.Id.ImgMainPhoto);
                layoutParams = imgMainPhoto.LayoutParameters;
                layoutParams.Height = UI.ScreenWidthPixels;
                imgMainPhoto.LayoutParameters = layoutParams;
            }

            // Shows the arrows as soon as the page opens, then starts their fade-out timer.
            ShowNextPrevRecipeButtonsAndStartHideTimer();

            // On first open, the recipe is recorded straight away rather than after the delay used
            // when swiping.
            if (Recipe != null)
                AddCurrentRecipeToRecentlyViewRecipes();
        }

        /// <summary>
        /// Stores RecipeIndex so OnCreate can reopen the same recipe after recreation.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Save current recipe position
            outState.PutInt("CurrentRecipeIndex", RecipeIndex);

            base.OnSaveInstanceState(outState);
        }

        public WindowInsets OnApplyWindowInsets(Android.Views.View v, WindowInsets insets) => insets;

        /// <summary>
        /// Cancels a pending recently-viewed add, so a recipe left before the delay ends is not
        /// recorded while the page is stopped.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            CancelAddToRecentlyViewedRecipesTimer();
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (IsFinishing)
                return;

            // On later resumes, such as returning from the edit page, the recipe is fetched again
            // because it may have changed or been deleted in the meantime.
            if (!isInitialLoad)
                ReloadCurrentRecipe();
            isInitialLoad = false;

            // If recipe no longer exists then close this page
            if (Recipe == null || Recipe.IsDeleted)
            {
                Finish();
                return;
            }
            
            UpdateRecipeRelatedViews();
        }

        /// <summary>
        /// Loads a fresh copy of the current recipe by id from a new repository and gives it to the
        /// current page view with the same scale and index. If the recipe is gone or deleted, the
        /// page finishes instead.
        /// </summary>
        public void ReloadCurrentRecipe()
        {
            RecipeRepository repositoryToUse = new RecipeRepository();
            Recipe recipe = Recipe == null ? null : repositoryToUse.GetById(Recipe.Id);
            if (recipe == null || recipe.IsDeleted)
            {
                // If recipe no longer exists then close this fragment
                Finish();
                return;
            }

            currentRecipeViewPageView.UpdateData(recipe, Scale, RecipeIndex);
            currentRecipeViewPageView.SetNavigationBarViewState();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Tablet and phone use different menu resources. Both must contain item_share and
            // item_edit, whose titles are then set from localized text.
            MenuInflater.Inflate(UI.IsTablet ? Resource.Menu.recipe_view_page_tablet : Resource.Menu.recipe_view_page, menu);

            // Keeps references to the share and edit items, cast to MenuItemImpl; the cast yields
            // null if the item is another type.
            this.ShareMenuItem = menu.FindItem(Resource.Id.item_share).SetTitle(Localization.Core.AppResources.App_Share) as Android.Support.V7.View.Menu.MenuItemImpl;
            this.EditMenuItem = menu.FindItem(Resource.Id.item_edit).SetTitle(Localization.Core.AppResources.App_Edit) as Android.Support.V7.View.Menu.MenuItemImpl;

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.item_edit: 
                    // Opens the editor for the current recipe and passes the tab id of the current
                    // page view.
                    RecipeEditPage.EditRecipe(this, Recipe.Id, currentRecipeViewPageView.GetRecipeViewTabId());
                    return true;
                case Resource.Id.item_share:
                    ShareRecipeButton_Click();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Copies the deserialized start index, id list and scale list into fields for OnCreate.
        /// </summary>
        void LoadState(string navigationParameter)
        {
            RecipeViewPageNavigationParameters parameter = ParameterSerializer.Deserialize<RecipeViewPageNavigationParameters>(navigationParameter);
            this.initialRecipeIndex = parameter.RecipeIndex;
            this.recipeIds = parameter.RecipeIds;
            this.recipeScales = parameter.RecipeScales;
        }
        
        /// <summary>
        /// Animated step to the neighbouring page. At either edge the button is already disabled by
        /// ShowNextPrevRecipeButtonsAndStartHideTimer.
        /// </summary>
        void PrevRecipe_Click(object sender, EventArgs e)
        {
            viewPager.SetCurrentItem(viewPager.CurrentItem - 1, true);
        }

        void NextRecipe_Click(object sender, EventArgs e)
        {
            viewPager.SetCurrentItem(viewPager.CurrentItem + 1, true);
        }

        private void ViewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            viewPagerSelectedIndex = e.Position;
        }

        /// <summary>
        /// Dragging resets the navigation bar to its top state. Once scrolling settles, this
        /// handler shifts the adapter window when the user is at an edge page and refreshes
        /// everything tied to the current recipe.
        /// </summary>
        private void ViewPager_PageScrollStateChanged(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
            if (e.State == ViewPager.ScrollStateDragging)
            {
                // Set edit bar menu items to show scroll down icon
                currentRecipeViewPageView.SetNavigationBarViewStateToTop();
            }

            else if (e.State == ViewPager.ScrollStateIdle)
            {
                // If swiping the first page then try to switch to the previous page
                if (viewPagerSelectedIndex == 0)
                {
                    // On page 0, MovePrevious returning true means the adapter's window has moved.
                    // Jumping to item 1 without animation raises PageSelected, which sets
                    // viewPagerSelectedIndex to 1 before the refresh below.
                    if (viewPagerAdapter.MovePrevious())
                        viewPager.SetCurrentItem(1, false);
                }
                // If swiping the last page then try to switch to next page
                else if (viewPagerSelectedIndex == 2)
                {
                    // Same as the page 0 case, but for the last pager index 2 using MoveNext. A
                    // false result leaves the pager where it is.
                    if (viewPagerAdapter.MoveNext())
                        viewPager.SetCurrentItem(1, false);
                }

                // If current page is changed
                CurrentRecipeViewPageViewChanged();

                currentRecipeViewPageView.SetNavigationBarViewState();
            }
        }

        void CurrentRecipeViewPageViewChanged()
        {
            UpdateRecipeRelatedViews();

            // Update next / previous recipes visibility
            ShowNextPrevRecipeButtonsAndStartHideTimer();

            StartAddToRecentlyViewedRecipesTimer();
        }

        /// <summary>
        /// Sets the action bar title only on tablets, then updates the favourite icon. Both need a
        /// non-null Recipe.
        /// </summary>
        void UpdateRecipeRelatedViews()
        {
            // Set title
            if (UI.IsTablet)
                SupportActionBar.Title = Recipe.Title;

            // Refresh favourites image
            SetFavouritesButtonImage();
        }

        /// <summary>
        /// Cancels any earlier pending add before scheduling a new one, so quick swipes record only
        /// the recipe that stays current for the whole delay.
        /// </summary>
        void StartAddToRecentlyViewedRecipesTimer()
        {
            CancelAddToRecentlyViewedRecipesTimer();

            TimerFactory timerFactory = new TimerFactory();
            this.addCurrentRecipeToRecentlyViewRecipesTimer = timerFactory.CreateTimer(AddCurrentRecipeToRecentlyViewRecipes, null, RecipeViewDataModel.AddCurrentRecipeToRecentlyViewedRecipesTimeSpan);
        }

        /// <summary>
        /// Reads Recipe and Scale when it runs, not when it was scheduled. The optional state
        /// parameter lets it serve as the timer callback.
        /// </summary>
        void AddCurrentRecipeToRecentlyViewRecipes(object state = null)
        {
            RecipeCollection.Instance.AddRecipeToRecentlyViewedList(Recipe, Scale);
        }

        /// <summary>
        /// StopPeriodicTimer takes an object by reference, so the timer is copied into a local
        /// first; the field is then cleared to mark that nothing is pending.
        /// </summary>
        void CancelAddToRecentlyViewedRecipesTimer()
        {
            if (addCurrentRecipeToRecentlyViewRecipesTimer != null)
            {
                TimerFactory timerFactory = new TimerFactory();
                object timerObj = addCurrentRecipeToRecentlyViewRecipesTimer;
                timerFactory.StopPeriodicTimer(ref timerObj);
                addCurrentRecipeToRecentlyViewRecipesTimer = null;
            }
        }

        // Shows the next / previous buttons then starts a timer to fade them out again
        void ShowNextPrevRecipeButtonsAndStartHideTimer()
        {
            // Stops the previous hide timer before making a new one, so the buttons stay visible
            // for the full span after the latest call.
            TimerFactory timerFactory = new TimerFactory();
            if (hideNextPrevRecipeButtonsTimer != null)
            {
                object timerObj = hideNextPrevRecipeButtonsTimer;
                timerFactory.StopPeriodicTimer(ref timerObj);
                hideNextPrevRecipeButtonsTimer = null;
            }

            hideNextPrevRecipeButtonsTimer = timerFactory.CreateTimer(HideNextPrevRecipeButtons, null, RecipeViewDataModel.ShowNextPrevRecipeButtonsTimeSpan);

            // Visibility is reset to Visible because the hide animation leaves the buttons Gone.
            // At an edge the button is made transparent and disabled instead. For example, with
            // Count 3 and CurrentItem 0, the previous button has alpha 0 and is disabled while the
            // next button is shown.
            btnPrevRecipe.Visibility = ViewStates.Visible;
            btnPrevRecipe.Alpha = viewPager.CurrentItem > 0 ? 1 : 0;
            btnPrevRecipe.Enabled = viewPager.CurrentItem > 0;

            btnNextRecipe.Visibility = ViewStates.Visible;
            btnNextRecipe.Alpha = viewPager.CurrentItem < viewPagerAdapter.Count - 1 ? 1 : 0;
            btnNextRecipe.Enabled = viewPager.CurrentItem < viewPagerAdapter.Count - 1;
        }

        /// <summary>
        /// The timer callback sends the fade to the UI thread, because Android views may only
        /// change there. Each button ends as Gone after its fade.
        /// </summary>
        void HideNextPrevRecipeButtons(object state = null)
        {
            ServiceLocator.UIDispatcher.InvokeOnUI(
                () =>
                {
                    // Fade out
                    btnNextRecipe.Animate().Alpha(0).SetDuration((long)RecipeViewDataModel.NextPrevRecipeButtonsFadeOutTimeSpan.TotalMilliseconds).WithEndAction(new Java.Lang.Runnable(() =>
                    {
                        btnNextRecipe.Visibility = ViewStates.Gone;
                    }));
                    btnPrevRecipe.Animate().Alpha(0).SetDuration((long)RecipeViewDataModel.NextPrevRecipeButtonsFadeOutTimeSpan.TotalMilliseconds).WithEndAction(new Java.Lang.Runnable(() =>
                    {
                        btnPrevRecipe.Visibility = ViewStates.Gone;
                    }));
                });
        }

        void AddToShoppingList_Click(object sender, EventArgs e)
        {
            AddToShoppingListPage.Show(this, this.Recipe, this.Scale);
        }

        void AddToMealPlanner_Click(object sender, EventArgs e)
        {
            // Adds the current recipe's title and scale as a meal for today.
            MealEditPage.AddMeal(this, Recipe.Title, Scale, DateTime.Today, true);
        }

        void Print_Click(object sender, EventArgs e)
        {
            // Opens the print page only when LocalUtils.CanPrint allows printing.
            if (LocalUtils.CanPrint(this))
                RecipePrintPage.Show(this, this.Recipe, this.Scale);
        }

        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Handles only an Ok result with request code 10. IsPrint defaults to true when the
            // extra is missing.
            if (resultCode == Result.Ok && requestCode == 10)
            {
                bool isPrint = data.GetBooleanExtra("IsPrint", true);
                if (isPrint)
                {
                    // Wraps the current recipe in a one-recipe cookbook so CookbookPrint can print
                    // it with the current scale.
                    List<Recipe> list = new List<Recipe> { Recipe };
                    Cookbook cookbook = Cookbook.CreateForRecipes(list);
                    var cookbookPrinting = new DataModel.CookbookPrint(
                        this, cookbook, Scale);
                    cookbookPrinting.PrintRecipe();
                }
                else
                    await CookbookEditPage.NewCookbook(this, this.Recipe);
            }
        }

        /// <summary>
        /// Flips the flag and saves before updating the icon, then shows a localized toast with the
        /// recipe title filled in.
        /// </summary>
        async void ToggleFavourite_Click(object sender, EventArgs e)
        {
            var newIsFavourite = !Recipe.IsFavourite;

            Recipe.IsFavourite = newIsFavourite;
            await Recipe.SaveChanges();

            SetFavouritesButtonImage();

            string msg = newIsFavourite ? Localization.Core.AppResources.RecipeView_RECIPETITLE_added_to_favorites : Localization.Core.AppResources.RecipeView_RECIPETITLE_removed_from_favorites;
            ToastHelper.ShowToast(this, string.Format(msg, Recipe.Title));
        }

        void SetFavouritesButtonImage()
        {
            btnFavourites.SetImageDrawable(FavouriteButtonImage);
        }

        /// <summary>
        /// Builds the text size popup with localized titles and checks the entry for the current
        /// zoom level. Picking an entry sets levels 0 to 3 in menu order.
        /// </summary>
        void TextSize_Click(object sender, EventArgs e)
        {
            PopupMenu popup = new PopupMenu(this, btnTextSize);
            popup.Inflate(Resource.Menu.recipe_view_page_text_size_menu);
            popup.Menu.FindItem(Resource.Id.textsize_small).SetTitle(Localization.Core.AppResources.RecipeView_TextSize_Small);
            popup.Menu.FindItem(Resource.Id.textsize_medium).SetTitle(Localization.Core.AppResources.RecipeView_TextSize_Medium);
            popup.Menu.FindItem(Resource.Id.textsize_large).SetTitle(Localization.Core.AppResources.RecipeView_TextSize_Large);
            popup.Menu.FindItem(Resource.Id.textsize_extra_large).SetTitle(Localization.Core.AppResources.RecipeView_TextSize_Extra_large);

            int[] textSizeItemIds = new int[]
            {
                Resource.Id.textsize_small,
                Resource.Id.textsize_medium,
                Resource.Id.textsize_large,
                Resource.Id.textsize_extra_large
            };
            // ZoomLevel is used as an array index here, so it must be between 0 and 3. For
            // example, level 2 checks the large entry.
            var itemId = textSizeItemIds[ZoomLevel];
            popup.Menu.FindItem(itemId).SetChecked(true);

            popup.MenuItemClick += async (s, args) =>
            {
                switch (args.Item.ItemId)
                {
                    case Resource.Id.textsize_small:
                        args.Item.SetChecked(true);
                        SetZoomLevel(0);
                        break;
                    case Resource.Id.textsize_medium:
                        args.Item.SetChecked(true);
                        SetZoomLevel(1);
                        break;
                    case Resource.Id.textsize_large:
                        args.Item.SetChecked(true);
                        SetZoomLevel(2);
                        break;
                    case Resource.Id.textsize_extra_large:
                        args.Item.SetChecked(true);
                        SetZoomLevel(3);
                        break;
                }
            };
            // The popup's menu is shown through a MenuPopupHelper anchored to the text size
            // button.
            var menuHelper = new Android.Support.V7.View.Menu.MenuPopupHelper(this, (Android.Support.V7.View.Menu.MenuBuilder)popup.Menu, btnTextSize);
            menuHelper.Show();
        }

        public void OnZoomBegan() => ZoomLevelAtManipulationStarted = ZoomLevel;

        /// <summary>
        /// Turns a pinch scale into a level offset from the level at gesture start, one level per
        /// whole unit of scale. Above 1 it rounds up and below 1 it rounds down. For example,
        /// starting at 1: scale 1.3 gives ceil(0.3) = 1, so level 2; scale 0.8 gives floor(-0.2) =
        /// -1, so level 0; scale 2.4 gives 2, so level 3.
        /// </summary>
        public void OnZoom(float scale)
        {
            int zoomLevelDiff = 0;
            int scalePercentToZoomLevel = 1;
            if (scale >= 1)
                zoomLevelDiff = (int)Math.Ceiling((scale - 1.0) * scalePercentToZoomLevel);
            else
                zoomLevelDiff = (int)Math.Floor((scale - 1.0) * scalePercentToZoomLevel);

            int newZoomLevel = ZoomLevelAtManipulationStarted + zoomLevelDiff;

            // Results outside 0 to MaxZoomLevel are ignored, not clamped, and an unchanged level
            // skips the font refresh.
            if (newZoomLevel >= 0 && newZoomLevel <= MaxZoomLevel && newZoomLevel != AppSettings.RecipeViewZoomLevel)
                SetZoomLevel(newZoomLevel);
        }

        /// <summary>
        /// Builds the overflow popup with localized titles and shows exactly one of pin or unpin,
        /// depending on the recipe's IsPinned flag.
        /// </summary>
        void Overflow_Click(object sender, EventArgs e)
        {
            PopupMenu popup = new PopupMenu(this, btnOverflow);
            popup.Inflate(Resource.Menu.recipe_view_page_overflow);
            popup.Menu.FindItem(Resource.Id.PinToHomeScreen).SetTitle(Localization.Core.AppResources.RecipeView_Pin_to_home_screen);
            popup.Menu.FindItem(Resource.Id.UnPinFromHomeScreen).SetTitle(Localization.Core.AppResources.RecipeView_Unpin);
            popup.Menu.FindItem(Resource.Id.LinkToAnotherRecipe).SetTitle(Localization.Core.AppResources.RecipeView_Link_to_another_recipe);
            popup.Menu.FindItem(Resource.Id.AddToCookbook).SetTitle(Localization.Core.AppResources.Cookbook_Add_to_cookbook);
            popup.Menu.FindItem(Resource.Id.ConvertUnits).SetTitle(Localization.Core.AppResources.RecipeView_Convert_measurements);
            popup.Menu.FindItem(Resource.Id.ConvertToUSImperial).SetTitle(Localization.Core.AppResources.RecipeView_Convert_to_US_Imperial);
            popup.Menu.FindItem(Resource.Id.ConvertToMetric).SetTitle(Localization.Core.AppResources.RecipeView_Convert_to_Metric);
            popup.Menu.FindItem(Resource.Id.DuplicateRecipe).SetTitle(Localization.Core.AppResources.RecipeView_Duplicate_recipe);
            popup.Menu.FindItem(Resource.Id.DeleteRecipe).SetTitle(Localization.Core.AppResources.RecipeView_Delete_recipe);

            popup.Menu.FindItem(Resource.Id.PinToHomeScreen).SetVisible(!Recipe.IsPinned);
            popup.Menu.FindItem(Resource.Id.UnPinFromHomeScreen).SetVisible(Recipe.IsPinned);

            popup.MenuItemClick += async (s, args) =>
            {
                switch (args.Item.ItemId)
                {
                    case Resource.Id.PinToHomeScreen:
                        PinRecipe_Click();
                        break;
                    case Resource.Id.UnPinFromHomeScreen:
                        UnPinRecipe_Click();
                        break;
                    case Resource.Id.LinkToAnotherRecipe:
                        LinkToAnotherRecipe_Click();
                        break;
                    case Resource.Id.AddToCookbook:
                        AddToCookbook_Click();
                        break;
                    case Resource.Id.ConvertToUSImperial:
                        ConvertToImperial_Click();
                        break;
                    case Resource.Id.ConvertToMetric:
                        ConvertToMetric_Click();
                        break;
                    case Resource.Id.DuplicateRecipe:
                        DuplicateRecipeButton_Click();
                        break;
                    case Resource.Id.DeleteRecipe:
                        DeleteRecipeButton_Click();
                        break;
                }
            };
            var menuHelper = new Android.Support.V7.View.Menu.MenuPopupHelper(this, (Android.Support.V7.View.Menu.MenuBuilder)popup.Menu, btnOverflow);
            menuHelper.Show();
        }

        void PinRecipe_Click()
        {
            Recipe.IsPinned = true;
        }

        void UnPinRecipe_Click()
        {
            Recipe.IsPinned = false;
        }
        
        /// <summary>
        /// Async void wrappers let the menu handler start a unit conversion without awaiting it.
        /// </summary>
        async void ConvertToImperial_Click() => await ConvertUnits(RecipeScaler.UnitSystem.Imperial);
        async void ConvertToMetric_Click() => await ConvertUnits(RecipeScaler.UnitSystem.Metric);
        /// <summary>
        /// Converts the recipe's units first, then refreshes the current page view from the changed
        /// recipe.
        /// </summary>
        async Task ConvertUnits(RecipeScaler.UnitSystem unitSystem)
        {
            await Recipe.ConvertUnits(unitSystem);

            currentRecipeViewPageView.UpdateFromRecipe();
        }
        
        async void DuplicateRecipeButton_Click()
        {
            await RecipeEditPage.DuplicateRecipe(this, Recipe.Id);
        }

        /// <summary>
        /// Asks for confirmation. With notifyDismiss set, the result comes back through
        /// MessageBoxDialogDismissed with the delete tag.
        /// </summary>
        void DeleteRecipeButton_Click()
        {
            MessageBoxDialog.Show(this,
                                  string.Format(Localization.Core.AppResources.RecipeView_Delete_recipe_RECIPETITLE, Recipe.Title),
                                  string.Empty,
                                  Localization.Core.AppResources.App_Delete,
                                  Localization.Core.AppResources.App_Cancel,
                                  notifyDismiss: true,
                                  tag: dialogDeleteRecipe);
        }

        /// <summary>
        /// Deletes only when the delete dialog is closed with the positive button; other tags and
        /// buttons are ignored.
        /// </summary>
        public void MessageBoxDialogDismissed(string dialogTag, CustomMessageBoxResult result)
        {
            if (dialogTag == dialogDeleteRecipe && result == CustomMessageBoxResult.PositiveButton)
            {
                DeleteRecipe();
            }
        }

        /// <summary>
        /// Deletes the recipe, shows a toast and closes the page.
        /// </summary>
        async void DeleteRecipe()
        {
            await Recipe.DeleteRecipe();

            ToastHelper.ShowToast(this, Localization.Core.AppResources.RecipeView_Recipe_deleted);

            Finish();
        }

        /// <summary>
        /// Shows the photo bytes in a full-screen black dialog with a close button.
        /// </summary>
        public void ShowRecipePhoto(byte[] photo)
        {
            Dialog dialog = new Dialog(this, Android.Resource.Style.ThemeBlackNoTitleBarFullscreen);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Black));

            // Support punched camera (for example Pixel 3+)
            if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
            {
                dialog.Window.Attributes.LayoutInDisplayCutoutMode = LayoutInDisplayCutoutMode.ShortEdges;
                dialog.Window.SetFlags(WindowManagerFlags.LayoutNoLimits, WindowManagerFlags.LayoutNoLimits);
            }

            var inflatedView = LayoutInflater.Inflate(Resource.Layout.ImageViewerDialog, null);
            dialog.SetContentView(inflatedView, new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

            if (AppSettings.KeepScreenOn)
                dialog.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            var imgPhoto = inflatedView.FindViewById<ScaleImageView>(Resource.Id.ImgPhoto);
            // Decodes the bytes into the image view as an ARGB_8888 bitmap.
            ImageUtils.SetImageViewBitmapFromData(imgPhoto, photo, 0, Bitmap.Config.Argb8888);

            inflatedView.FindViewById<ImageButton>(Resource.Id.BtnClose).Click += (s, e) => dialog.Dismiss();
            // Recycles the bitmap when the dialog closes, so the full-size image does not stay in
            // memory.
            dialog.DismissEvent += (s, e) => BitmapUtils.RecycleBitmap(imgPhoto);
            dialog.Show();
        }

        void ShareRecipeButton_Click()
        {
            ShareRecipeDialog.Show(this, this.Recipe);
        }

        /// <summary>
        /// Saves the level, then resizes text on every page view, not just the current one, so
        /// neighbouring pages match when swiped to.
        /// </summary>
        void SetZoomLevel(int zoomLevel)
        {
            ZoomLevel = zoomLevel;
            UpdateFontSizes();
        }

        void UpdateFontSizes()
        {
            // Array entries can be null and are skipped.
            foreach (var v in viewPagerAdapter.RecipeViewSinglePageViews)
            {
                if (v != null)
                    v.UpdateFontSizes();
            }
        }

        // IRecipeScaleDialogListener
        public void OnScaleChanged(string scale)
        {
            // The scale is set on the page view first, because the Scale property read on the next
            // line comes from that view.
            currentRecipeViewPageView.Scale = scale;

            RecipeCollection.Instance.SaveRecipeScale(Recipe, Scale);

            currentRecipeViewPageView.UpdateScale();
        }

        /// <summary>
        /// Rewrites the ingredients at the current scale, then resets the scale to "1" because the
        /// ingredients now include it. The order matters: Scale is read before it is reset.
        /// </summary>
        public async Task OnScaleSetPermanently()
        {
            await Recipe.ScaleIngredients(Scale);

            currentRecipeViewPageView.Scale = "1";

            RecipeCollection.Instance.SaveRecipeScale(Recipe, Scale);

            currentRecipeViewPageView.UpdateScale();
        }
        
        // IShareRecipeDialogListener
        public void ShareRecipeDialogDismissed(string tag, ShareRecipeDialogResult result, bool shareAsLink)
        {
            // Hands the share result to ShareRecipeDialog together with the current recipe and
            // scale.
            ShareRecipeDialog.ShareRecipeDialogDismissed(this, Recipe, Scale, tag, result, shareAsLink);
        }

        // IRecipeLinkDialogListener
        async void LinkToAnotherRecipe_Click()
        {
            // Stops before showing the link dialog if the recipe cannot take another linked
            // recipe.
            if (!await Recipe.CanAddLinkedRecipe(this))
                return;

            RecipeLinkDialog.Show(this, Recipe);
        }

        /// <summary>
        /// Adds the link, saves, then redraws the linked recipes list on the current page.
        /// </summary>
        public async void OnRecipeLinked(Recipe linkedRecipe)
        {
            Recipe.AddLinkedRecipe(linkedRecipe);
            await Recipe.SaveChanges();

            currentRecipeViewPageView.UpdateLinkedRecipes();
        }

        /// <summary>
        /// Removes the link, saves, then redraws the linked recipes list. It is called from the
        /// unlink popup.
        /// </summary>
        public async void RemoveLinkedRecipe(Recipe linkedRecipe)
        {
            Recipe.RemoveLinkedRecipe(linkedRecipe);
            await Recipe.SaveChanges();

            currentRecipeViewPageView.UpdateLinkedRecipes();
        }

        // IAddToCookbookDialogListener
        void AddToCookbook_Click()
        {
            AddToCookbookDialog.Show(this);
        }

        /// <summary>
        /// Either creates a new cookbook containing the recipe or adds it to the chosen cookbook,
        /// showing any messages as toasts.
        /// </summary>
        public async void AddToCookbookDialogDismissed(bool newCookbookSelected, Cookbook cookbook)
        {
            if (newCookbookSelected)
                await CookbookEditPage.NewCookbook(this, Recipe);
            else
                await Cookbook.AddRecipeToCookbook(Recipe, cookbook, (s) => ToastHelper.ShowToast(this, s));
        }

        /// <summary>
        /// Opens a new viewer page for the given recipe. recipeIds should contain that recipe's id.
        /// </summary>
        public void ViewRecipe(Recipe recipe, List<string> recipeIds)
        {
            ViewRecipe(this, recipe.Id, recipeIds);
        }

        /// <summary>
        /// Popup with one unlink entry anchored to the tapped view. Choosing it removes the link to
        /// the given recipe.
        /// </summary>
        public void ShowUnlinkRecipeContextMenu(Android.Views.View view, Recipe recipe)
        {
            var popup = new PopupMenu(this, view);
            popup.Menu.Add(0, MENU_ITEM_UNLINK_RECIPE, 0, Localization.Core.AppResources.RecipeView_Unlink_recipe);
            popup.MenuItemClick += (sender, args) =>
            {
                // Unlink recipe
                if (args.Item.ItemId == MENU_ITEM_UNLINK_RECIPE)
                {
                    RemoveLinkedRecipe(recipe);
                }
            };
            popup.Show();
        }
    }
}
