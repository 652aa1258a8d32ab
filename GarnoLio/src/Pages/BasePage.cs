/*
 * Base Android activity for the app's pages. On creation it waits for app initialization, applies
 * the current theme (except on the splash screen), may lock the screen to portrait, makes this
 * activity the owner of the UI dispatcher, and starts licensing with OnLicensingInitialized as the
 * callback. Pages with the bottom navigation bar must call SetupBottomNavigationView before
 * PopulateBottomNavigationViewMenuItems or UpdateBottomNavigationShoppingListBadge, because both
 * use the view and badge fields it fills in. Resume and pause are reported to the app object. The
 * options menu handles add, search and back, and SetProperty with OnPropertyChanged raises
 * property change notifications.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Java.Util;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Sync;
using GarnoLio.DataModel;
using GarnoLio.Pages;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Subclasses choose between the default OnCreate and OnCreateForTranslucentActivity, and can
    /// override OnLicensingInitialized.
    /// </summary>
    public class BasePage : AppCompatActivity, INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until SetupBottomNavigationView runs, so the navigation helpers below need
        /// that call first.
        /// </summary>
        protected BottomNavigationView bottomNavigationView;
        /// <summary>
        /// Count badge placed inside the shopping item of the bottom navigation bar.
        /// </summary>
        private TextView bottomNavigationViewShoppingListBadge;

        /// <summary>
        /// The normal creation path always allows the portrait lock.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState, true);
        }

        /// <summary>
        /// Leaves the orientation unset only when the device runs API 26 (O). Every other version
        /// follows the same path as OnCreate.
        /// </summary>
        protected void OnCreateForTranslucentActivity(Bundle savedInstanceState)
        {
            bool setOrientation = !(Build.VERSION.SdkInt == BuildVersionCodes.O);

            OnCreate(savedInstanceState, setOrientation);
        }

        /// <summary>
        /// The order of steps matters. Initialization must finish before theme or licensing objects
        /// are used. The theme must be set before base.OnCreate so that views inflated afterwards
        /// use it. The splash screen keeps the theme declared for it.
        /// </summary>
        private void OnCreate(Bundle savedInstanceState, bool SetOrientation)
        {
            App.WaitForAppInitializationToFinish();

            if (!(this is SplashScreenPage))
            {
                SetTheme(AppTheme.Instance.CurrentTheme);
            }
            base.OnCreate(savedInstanceState);

            // Portrait is forced only when the caller allows it and the portrait_only resource is
            // true for the current configuration.
            if (SetOrientation && this.Resources.GetBoolean(Resource.Boolean.portrait_only))
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }

            (ServiceLocator.UIDispatcher as UIDispatcher).Owner = this;

            Licensing.Instance.Initialize(this, OnLicensingInitialized);
        }

        /// <summary>
        /// Pads the top view clear of the status bar, and the bottom view clear of the navigation
        /// bar and the keyboard.
        /// </summary>
        protected void SetWindowInsetsListenerForTopAndBottom(View topView, View bottomView)
        {
            WindowInsetsListener.ApplyToTopAndBottomViews(Window.DecorView, topView, bottomView);
        }

        /// <summary>
        /// Expects the layout to contain bottomNavigationView with a miBottomNavigationShopping
        /// item. The badge is inflated with attachToRoot false and then added to the item view
        /// itself. Its background is cast to GradientDrawable and tinted with the theme's primary
        /// colour.
        /// </summary>
        protected void SetupBottomNavigationView()
        {
            bottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.bottomNavigationView);
            bottomNavigationView.NavigationItemSelected += BottomNavigationView_NavigationItemSelected;

            var shoppingListNavigationItem = bottomNavigationView.FindViewById<Android.Support.Design.Internal.BottomNavigationItemView>(Resource.Id.miBottomNavigationShopping);
            bottomNavigationViewShoppingListBadge = (TextView)LayoutInflater.From(this).Inflate(Resource.Layout.layout_bottom_navigation_shopping_list_badgebase, bottomNavigationView, false);
            (bottomNavigationViewShoppingListBadge.Background as GradientDrawable).SetColor(AppTheme.Instance.PrimaryColour);
            shoppingListNavigationItem.AddView(bottomNavigationViewShoppingListBadge);
        }

        /// <summary>
        /// Sets the localized titles at runtime, then the selected item and the badge, so it must
        /// run after SetupBottomNavigationView.
        /// </summary>
        protected void PopulateBottomNavigationViewMenuItems()
        {
            var menu = bottomNavigationView.Menu;
            menu.FindItem(Resource.Id.miBottomNavigationHome).SetTitle(Localization.Core.AppResources.App_Home);
            menu.FindItem(Resource.Id.miBottomNavigationShopping).SetTitle(Localization.Core.AppResources.App_Shopping);
            menu.FindItem(Resource.Id.miBottomNavigationMealPlanner).SetTitle(Localization.Core.AppResources.App_Planner);
            menu.FindItem(Resource.Id.miBottomNavigationCookbooks).SetTitle(Localization.Core.AppResources.App_Cookbooks_abbreviated);
            menu.FindItem(Resource.Id.miBottomNavigationSettings).SetTitle(Localization.Core.AppResources.App_Settings);
            SetSelectedBottomNavigationItem();
            UpdateBottomNavigationShoppingListBadge();
        }

        /// <summary>
        /// With 3 unchecked items the badge shows "3". With 0 it is set to Gone, so it takes no
        /// space.
        /// </summary>
        protected void UpdateBottomNavigationShoppingListBadge()
        {
            var count = ShoppingListCollection.Instance.UncheckedShoppingListItemsCount;
            bottomNavigationViewShoppingListBadge.Text = count.ToString();
            bottomNavigationViewShoppingListBadge.Visibility = count > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Selecting the page already shown does nothing. Home is opened with clear-top and no
        /// transition, and the other tabs use the ordinary Navigate call.
        /// </summary>
        protected void BottomNavigationView_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            var handler = new Handler();
            switch (e.Item.ItemId)
            {
                case Resource.Id.miBottomNavigationHome:
                    if (!(this is HomePage))
                    {
                        NavigationHelper.NavigateClearTopWithNoTransition(this, typeof(HomePage));
                    }
                    break;

                case Resource.Id.miBottomNavigationShopping:
                    if (!(this is ShoppingListPage))
                    {
                        NavigationHelper.Navigate(this, typeof(ShoppingListPage));
                    }
                    break;

                case Resource.Id.miBottomNavigationMealPlanner:
                    if (!(this is MealPlannerPage))
                    {
                        NavigationHelper.Navigate(this, typeof(MealPlannerPage));
                    }
                    break;

                case Resource.Id.miBottomNavigationCookbooks:
                    if (!(this is CookbookPage))
                    {
                        NavigationHelper.Navigate(this, typeof(CookbookPage));
                    }
                    break;

                case Resource.Id.miBottomNavigationSettings:
                    if (!(this is SettingsPage))
                    {
                        NavigationHelper.Navigate(this, typeof(SettingsPage));
                    }
                    break;
            }
        }

        /// <summary>
        /// Only HomePage gets a checked item. On every other page all items are left unchecked.
        /// </summary>
        private void SetSelectedBottomNavigationItem()
        {
            ClearAllSelectedMenuItems(bottomNavigationView.Menu);

            if (this is HomePage)
            {
                bottomNavigationView.SelectedItemId = Resource.Id.miBottomNavigationHome;
            }
        }

        /// <summary>
        /// The group is made non-exclusive first so that every item can be unchecked. While the
        /// group is exclusive, one item would stay checked. Exclusivity is turned back on after the
        /// loop.
        /// </summary>
        private void ClearAllSelectedMenuItems(IMenu menu)
        {
            menu.SetGroupCheckable(Menu.None, true, false);
            for (int i = 0; i < menu.Size(); i++)
            {
                menu.GetItem(i).SetChecked(false);
            }
            menu.SetGroupCheckable(Menu.None, true, true);
        }

        /// <summary>
        /// Each check stops the chain. The sign-in check runs only if CanSync succeeded, and the
        /// full sync is queued only if both pass.
        /// </summary>
        private async void navSync_Click()
        {
            bool hasLicense = await LicensingCore.CanSync(this);
            if (hasLicense)
            {
                hasLicense = await SyncManager.Instance.CheckIsSignedIn(this);
            }

            if (hasLicense)
            {
                SyncManager.Instance.QueueAllSync(true);
            }
        }

        /// <summary>
        /// Empty by default. Pages override it to act once licensing has initialized.
        /// </summary>
        protected virtual void OnLicensingInitialized()
        {
        }
        
        /// <summary>
        /// Reports the resume to the app after the base call. Pairs with OnPause.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            App.Current.ActivityResumed();
        }

        protected override void OnPause()
        {
            base.OnPause();

            App.Current.ActivityPaused();
        }

        #region Menu

        /// <summary>
        /// Every branch returns true, so this method consumes all options-menu selections.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.item_add:
                    // The popup is anchored to the toolbar's add item view, so its localized
                    // entries appear beneath that item.
                    View anchor = this.FindViewById(Resource.Id.item_add);
                    Android.Support.V7.Widget.PopupMenu menu = new Android.Support.V7.Widget.PopupMenu(this, anchor);
                    menu.Inflate(Resource.Menu.menu_add);

                    menu.Menu.FindItem(Resource.Id.item_new_recipe).SetTitle(Localization.Core.AppResources.App_New_recipe);
                    menu.Menu.FindItem(Resource.Id.item_import).SetTitle(Localization.Core.AppResources.Recipe_Import_recipe_from_website);
                    menu.Menu.FindItem(Resource.Id.item_scan).SetTitle(Localization.Core.AppResources.Recipe_Scan_recipe_from_photo);
                    menu.Menu.FindItem(Resource.Id.item_scanpdf).SetTitle(Localization.Core.AppResources.Recipe_Scan_recipe_from_PDF);
                    menu.MenuItemClick += menu_MenuItemClick;

                    menu.Show();
                    return true;

                case Resource.Id.item_search:
                    RecipeListPage.Search(this);
                    return true;

                // Any other item, such as the toolbar's up button, acts as Back.
                default:
                    OnBackPressed();
                    return true;
            }
        }

        /// <summary>
        /// An async void event handler. Item ids other than these four are ignored.
        /// </summary>
        private async void menu_MenuItemClick(object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e)
        {
            if (e.Item.ItemId == Resource.Id.item_new_recipe)
            {
                await RecipeEditPage.NewRecipe(this);
            }
            else if (e.Item.ItemId == Resource.Id.item_import)
            {
                await RecipeEditPage.ImportRecipe(this);
            }
            else if (e.Item.ItemId == Resource.Id.item_scan)
            {
                await RecipeEditPage.ScanRecipeFromPhoto(this);
            }
            else if (e.Item.ItemId == Resource.Id.item_scanpdf)
            {
                await RecipeEditPage.ScanRecipeFromPdf(this);
            }
        }


        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Returns false and raises no event when the new value equals the stored one, compared
        /// with object.Equals so nulls are handled. CallerMemberName fills in the calling
        /// property's name.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (object.Equals(storage, value)) return false;

            storage = value;
            this.OnPropertyChanged(propertyName);

            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copied to a local first, so an unsubscribe between the null check and the call
            // cannot leave a null delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
