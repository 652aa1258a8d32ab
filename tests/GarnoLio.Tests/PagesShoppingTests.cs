using System;
using System.Linq;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.ServiceInterface;
using GarnoLio.Pages;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The shopping list and meal planner pages on the device: views are found by id and tapped or
    /// typed into as a user would, and the stored data is checked.
    /// </summary>
    [Collection("Core")]
    public class PagesShoppingTests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can put the fixture's services back on the static ServiceLocator.
        /// </summary>
        private readonly IUIDispatcher fixtureDispatcher;
        private readonly IMessageBoxUtils fixtureMessageBoxUtils;
        /// <summary>
        /// Captured before the looper is prepared; Dispose sets it back on this thread.
        /// </summary>
        private readonly System.Threading.SynchronizationContext testContext;

        public PagesShoppingTests(CoreFixture fixture)
        {
            // The pages run on this thread's looper with the app's own dispatcher and message boxes.
            testContext = System.Threading.SynchronizationContext.Current;
            Android.OS.Looper.PrepareMainLooper();
            ResourceTable.ResourceClass = typeof(Resource);
            // Page resources are loaded from the Resources folder next to the App assembly.
            Device.ResourcesFolder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(App).Assembly.Location), "Resources");
            fixtureDispatcher = ServiceLocator.UIDispatcher;
            fixtureMessageBoxUtils = ServiceLocator.MessageBoxUtils;
            // The pages post their work through this dispatcher, so RunUntilIdle is what lets
            // posted work run.
            ServiceLocator.UIDispatcher = new UIDispatcher();
            ServiceLocator.MessageBoxUtils = new MessageBoxUtils();
        }

        public void Dispose()
        {
            // Dialogs are cleared first, then every activity is finished from a copied list,
            // because finishing changes Device.Activities.
            Device.Windows.Clear();
            foreach (var activity in Device.Activities.ToList())
            {
                activity.Finish();
            }
            // Runs the finish callbacks before the services the pages use are swapped back.
            Device.RunUntilIdle(50);
            ServiceLocator.UIDispatcher = fixtureDispatcher;
            ServiceLocator.MessageBoxUtils = fixtureMessageBoxUtils;
            System.Threading.SynchronizationContext.SetSynchronizationContext(testContext);
        }

        private static void Open(Type page, string parameters = null)
        {
            var intent = new Intent(Android.App.Application.Context, page);
            // The Params extra is always present, and it is empty when no parameters are given.
            intent.PutExtra("Params", parameters ?? string.Empty);
            Device.StartActivity(intent, null, -1);
            Device.RunUntilIdle(50);
        }

        /// <summary>
        /// The top window is searched first so a dialog's view wins over one with the same id in
        /// the activity. A null from both lookups comes back as null, while a view of the wrong
        /// type makes the cast throw.
        /// </summary>
        private static T ViewOf<T>(int id) where T : View
        {
            var window = Device.TopWindow;
            var view = window != null ? window.FindViewById(id) : null;
            return (T)(view ?? Device.TopActivity.FindViewById(id));
        }

        private static void Tap(int id)
        {
            ViewOf<View>(id).PerformClick();
            // Runs the work the click queued so its effects can be asserted right away.
            Device.RunUntilIdle(50);
        }

        private static void Type(int id, string text)
        {
            // Sets the text directly and runs nothing, so the following tap is what acts on it.
            ViewOf<TextView>(id).Text = text;
        }

        private static void PressDialogButton(DialogButtonType button)
        {
            ((Android.App.AlertDialog)Device.TopWindow).GetButton((int)button).PerformClick();
            Device.RunUntilIdle(50);
        }

        /// <summary>
        /// Closes a message box shown once (a first-run hint), if it is up.
        /// </summary>
        private static void CloseMessageBox()
        {
            // Does nothing when no dialog is up, so it is safe to call whether or not the hint
            // shows.
            if (Device.TopWindow is Android.App.AlertDialog)
            {
                PressDialogButton(DialogButtonType.Positive);
            }
        }

        [Fact]
        public void Items_added_on_the_shopping_list_page_are_stored_and_a_checked_one_stays_checked()
        {
            Open(typeof(MealPlannerPage));
            // The bottom bar leads to the shopping list.
            var bottomBar = ViewOf<Android.Support.Design.Widget.BottomNavigationView>(Resource.Id.bottomNavigationView);
            // Setting the selected item is what navigates to the shopping list, so the page after
            // the idle run must be a ShoppingListPage.
            bottomBar.SelectedItemId = Resource.Id.miBottomNavigationShopping;
            Device.RunUntilIdle(50);
            var page = Assert.IsType<ShoppingListPage>(Device.TopActivity);
            var shoppingList = page.SelectedShoppingList;

            Type(Resource.Id.txtNewItem, "2 lemons");
            Tap(Resource.Id.btnAdd);
            Type(Resource.Id.txtNewItem, "Cheddar cheese");
            Tap(Resource.Id.btnAdd);

            // Items are filtered to the selected list and to those not soft-deleted.
            var stored = new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == shoppingList.Id && i.IsDeleted == false);
            Assert.Contains(stored, i => i.Name == "2 lemons");
            Assert.Contains(stored, i => i.Name == "Cheddar cheese");
            // After each add the entry box is cleared.
            Assert.Equal(string.Empty, ViewOf<TextView>(Resource.Id.txtNewItem).Text);

            var list = ViewOf<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.lvwShoppingListItems);
            // The row position is taken from the page's display items, which are assumed to be in
            // the recycler's row order.
            int position = page.SelectedShoppingListShoppingListDisplayItems.ToList().FindIndex(d => d.Name == "2 lemons");
            list.GetRowHolder(position).ItemView.FindViewById<CheckBox>(Resource.Id.cbkItemChecked).PerformClick();
            // Runs longer than the usual 50 before the check state is read back.
            Device.RunUntilIdle(400);

            var lemons = new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == shoppingList.Id && i.Name == "2 lemons").Single();
            Assert.True(lemons.IsChecked);
            Assert.NotNull(lemons.CheckedDate);
            Assert.False(new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == shoppingList.Id && i.Name == "Cheddar cheese").Single().IsChecked);
        }

        [Fact]
        public void A_meal_added_on_the_planner_sends_its_recipe_ingredients_to_the_shopping_list()
        {
            // First throws if no recipe has ingredients, so the test needs at least one in the
            // collection.
            var recipe = RecipeCollection.Instance.List.First(r => r.HasIngredients);
            Open(typeof(MealPlannerPage));
            var planner = Assert.IsType<MealPlannerPage>(Device.TopActivity);
            var day = planner.PageModel.MealDayGroups[0];
            // The first day has to start empty for Single to find exactly the meal added.
            Assert.Empty(day.Meals);

            // The day's add button opens the meal page for that day.
            var days = ViewOf<GridView>(Resource.Id.gvwMealDayGroups);
            days.GetRowView(0).FindViewById<Button>(Resource.Id.btnAddMeal).PerformClick();
            Device.RunUntilIdle(50);
            Assert.IsType<MealEditPage>(Device.TopActivity);
            Type(Resource.Id.txtTitle, recipe.Title);
            Type(Resource.Id.txtScale, "2");
            Tap(Resource.Id.btnSave);

            // Saving returns to the same planner instance rather than a new one.
            Assert.Same(planner, Device.TopActivity);
            var meal = Assert.Single(MealCollection.Instance.GetMealsForDate(day.Date));
            Assert.Equal(recipe.Title, meal.Title);
            Assert.Equal("2", meal.Scale);
            // A meal type is filled in even though the test never chose one.
            Assert.False(string.IsNullOrEmpty(meal.MealTypeName));

            // Select the meal and send it to the shopping list.
            Tap(Resource.Id.btnAddToShoppingList);
            Assert.Equal(MealPlannerPageMode.SelectingForAddToShoppingList, planner.PageModel.MealPlannerPageMode);
            days = ViewOf<GridView>(Resource.Id.gvwMealDayGroups);
            days.GetRowView(0).FindViewById<CheckBox>(Resource.Id.cbxIsChecked).PerformClick();
            Tap(Resource.Id.btnAddSelectedMeals);

            var addPage = Assert.IsType<AddToShoppingListPage>(Device.TopActivity);
            // Scaling by "2" gives the expected names, trimmed and with blank lines removed.
            var expected = recipe.ScaledIngredientsAsLines("2").Select(l => l.UnformattedValue.Trim()).Where(l => l.Length > 0).ToList();
            // The ingredients are compared in order on the page, but in sorted order in the
            // repository below because the stored order is not fixed.
            Assert.Equal(expected, addPage.Items.Where(i => i.ItemType == AddToShoppingListItemType.Ingredient).Select(i => i.Name).ToList());
            var shoppingList = addPage.SelectedShoppingList;
            Tap(Resource.Id.btnAdd);

            Assert.Same(planner, Device.TopActivity);
            // Adding the selected meals ends the selection mode.
            Assert.Equal(MealPlannerPageMode.Default, planner.PageModel.MealPlannerPageMode);
            var added = new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == shoppingList.Id && i.RecipeId == recipe.Id && i.IsDeleted == false);
            Assert.Equal(expected.OrderBy(n => n), added.Select(i => i.Name).OrderBy(n => n));
        }

        [Fact]
        public void Selected_meals_are_moved_and_copied_to_the_day_tapped()
        {
            Open(typeof(MealPlannerPage));
            var planner = (MealPlannerPage)Device.TopActivity;
            var from = planner.PageModel.MealDayGroups[1].Date;
            var to = planner.PageModel.MealDayGroups[2].Date;
            var meal = new Meal { Title = "Soup of the day", MealDate = from, MealTypeName = "Lunch", Scale = "1" };
            // SaveChanges returns a task; Wait and Refresh make the planner show the meal before
            // rows are clicked.
            meal.SaveChanges().Wait();
            Device.RunUntilIdle(50);
            planner.Refresh();

            Tap(Resource.Id.btnCopyMoveMeals);
            // Without a selection there is nothing to move.
            Tap(Resource.Id.btnMove);
            // With no meal checked, Move keeps the selecting mode and shows a dialog, which is
            // dismissed next.
            Assert.Equal(MealPlannerPageMode.SelectingForCopyMove, planner.PageModel.MealPlannerPageMode);
            PressDialogButton(DialogButtonType.Positive);

            ViewOf<GridView>(Resource.Id.gvwMealDayGroups).GetRowView(1).FindViewById<CheckBox>(Resource.Id.cbxIsChecked).PerformClick();
            Tap(Resource.Id.btnMove);
            Assert.Equal(MealPlannerPageMode.Moving, planner.PageModel.MealPlannerPageMode);
            // In moving mode, a day's add button is the drop target instead of opening the meal
            // page.
            ViewOf<GridView>(Resource.Id.gvwMealDayGroups).GetRowView(2).FindViewById<Button>(Resource.Id.btnAddMeal).PerformClick();
            Device.RunUntilIdle(50);

            Assert.DoesNotContain(MealCollection.Instance.GetMealsForDate(from), m => m.Title == "Soup of the day");
            Assert.Single(MealCollection.Instance.GetMealsForDate(to), m => m.Title == "Soup of the day");
            Assert.Equal(MealPlannerPageMode.Default, planner.PageModel.MealPlannerPageMode);

            // A copy leaves the meal where it was and stays ready for another day.
            Tap(Resource.Id.btnCopyMoveMeals);
            ViewOf<GridView>(Resource.Id.gvwMealDayGroups).GetRowView(2).FindViewById<CheckBox>(Resource.Id.cbxIsChecked).PerformClick();
            Tap(Resource.Id.btnCopy);
            ViewOf<GridView>(Resource.Id.gvwMealDayGroups).GetRowView(1).FindViewById<Button>(Resource.Id.btnAddMeal).PerformClick();
            Device.RunUntilIdle(50);

            Assert.Single(MealCollection.Instance.GetMealsForDate(from), m => m.Title == "Soup of the day");
            Assert.Single(MealCollection.Instance.GetMealsForDate(to), m => m.Title == "Soup of the day");
            Assert.Equal(MealPlannerPageMode.Copying, planner.PageModel.MealPlannerPageMode);
            Tap(Resource.Id.btnCancel);
            Assert.Equal(MealPlannerPageMode.Default, planner.PageModel.MealPlannerPageMode);
        }

        [Fact]
        public void Lists_made_from_the_shopping_list_menu_are_reordered_by_dragging_on_the_reorder_page()
        {
            Open(typeof(ShoppingListPage));
            // Each new list is named in the message box's edit text, and the last one made becomes
            // the selected list.
            foreach (var name in new[] { "Hardware store", "Market" })
            {
                Tap(Resource.Id.btnOverflow);
                ((MenuWindow)Device.TopWindow).Pick(Resource.Id.menu_item_manage_new);
                Device.RunUntilIdle(50);
                Type(Resource.Id.MessageBoxDialog_EditText, name);
                PressDialogButton(DialogButtonType.Positive);
            }
            var page = (ShoppingListPage)Device.TopActivity;
            Assert.Equal("Market", page.SelectedShoppingList.Name);
            var before = ShoppingListCollection.Instance.List.Select(sl => sl.Id).ToList();
            // At least three lists: the two made here plus one or more already there.
            Assert.True(before.Count >= 3);

            Tap(Resource.Id.btnOverflow);
            ((MenuWindow)Device.TopWindow).Pick(Resource.Id.menu_item_manage_reorder);
            Device.RunUntilIdle(50);
            Assert.IsType<ShoppingListReorderPage>(Device.TopActivity);
            // Moving row 0 to the last row rotates the order, for example ids A B C become B C A,
            // which is what Skip(1).Concat(Take(1)) builds.
            ViewOf<Android.Support.V7.Widget.RecyclerView>(Resource.Id.recycler_list).ItemTouchHelper.Move(0, before.Count - 1);
            Device.RunUntilIdle(50);

            var expected = before.Skip(1).Concat(before.Take(1)).ToList();
            Assert.Equal(expected, ShoppingListCollection.Instance.List.Select(sl => sl.Id).ToList());
            // The stored Position values must give the same order as the in-memory list.
            var stored = new ShoppingListRepository().GetAll(sl => sl.IsDeleted == false).OrderBy(sl => sl.Position).Select(sl => sl.Id).ToList();
            Assert.Equal(expected, stored);
        }

        [Fact]
        public void A_meal_plan_created_from_a_search_is_added_to_the_planner()
        {
            var recipe = RecipeCollection.Instance.List.First(r => r.HasIngredients);
            // The longest word of a real title makes sure the search matches at least that recipe.
            var word = recipe.Title.Split(' ').OrderByDescending(w => w.Length).First();
            Open(typeof(MealPlannerPage));
            var planner = (MealPlannerPage)Device.TopActivity;
            Tap(Resource.Id.btnCreateMealPlan);
            var creator = Assert.IsType<MealPlanCreatorPage>(Device.TopActivity);
            CloseMessageBox();

            Type(Resource.Id.txtNumberOfDays, "3");
            Type(Resource.Id.txtAnyWords, word);
            // With weekends included, three days give three consecutive dates starting today.
            ViewOf<CheckBox>(Resource.Id.cbxExcludeWeekends).Checked = false;
            Tap(Resource.Id.btnCreate);
            CloseMessageBox();

            // Single throws unless every day group has exactly one meal.
            var meals = creator.PageModel.MealDayGroups.Select(mdg => mdg.Meals.Single().Value).ToList();
            Assert.Equal(new[] { DateTime.Today, DateTime.Today.AddDays(1), DateTime.Today.AddDays(2) }, meals.Select(m => m.MealDate));
            // Each planned title is traced back to its recipe, which must contain the search word.
            Assert.All(meals, m => Assert.True(RecipeCollection.RecipeContainsWord(RecipeCollection.Instance.SearchRecipeTitlesExact(m.Title).First(), word)));
            Assert.Equal(3, ViewOf<ListView>(Resource.Id.lvwMeals).Count);

            Tap(Resource.Id.btnAddToMealPlanner);

            Assert.Same(planner, Device.TopActivity);
            Assert.All(meals, m => Assert.Contains(MealCollection.Instance.GetMealsForDate(m.MealDate), stored => stored.Title == m.Title));
        }

        [Fact]
        public void The_planner_is_shared_as_a_calendar_link_only_in_the_paid_version()
        {
            Open(typeof(MealPlannerPage));
            Tap(Resource.Id.btnShare);
            var shareDialog = (Android.App.AlertDialog)Device.TopWindow;
            // In the free version, Positive on the share dialog leads to the upgrade message
            // instead of a link.
            PressDialogButton(DialogButtonType.Positive);

            // The free version offers the upgrade instead of a link.
            Assert.Equal(Localization.Core.AppResources.Licensing_SharingMealPlannerNotAvailableInFreeVersion, ((Android.App.AlertDialog)Device.TopWindow).Message);
            PressDialogButton(DialogButtonType.Positive);
            Assert.False(MealPlanner.GetDefaultMealPlanner().IsShared);

            // The purchase is granted here and revoked in finally, followed by the same
            // PromptToUpgrade call, so later tests see the free version again.
            Purchases.BillingClient.GrantPurchaseForTest("garnolio_pro_upgrade", true);
            try
            {
                DataModel.Licensing.Instance.PromptToUpgrade(null).Wait();
                // After the grant, the original share dialog is expected back on top.
                Assert.Same(shareDialog, Device.TopWindow);
                PressDialogButton(DialogButtonType.Positive);
                var mealPlanner = MealPlanner.GetDefaultMealPlanner();
                Assert.True(mealPlanner.IsShared);
                // The link path is built from the planner's ShareId.
                Assert.EndsWith("/mealplanner/" + mealPlanner.ShareId + "/mealplanner.ics", mealPlanner.ShareUri);
                Assert.Equal(mealPlanner.ShareUri, ViewOf<TextView>(Resource.Id.ShareMealPlanner_txtShareUri).Text);

                // Share sends the link to another app.
                PressDialogButton(DialogButtonType.Positive);
                var chooser = Device.ExternalIntents.Last();
                // The chooser wraps the send intent in ExtraIntent, and that intent's text is the
                // link.
                Assert.Equal(mealPlanner.ShareUri, ((Intent)chooser.GetParcelableExtra(Intent.ExtraIntent)).GetStringExtra(Intent.ExtraText));

                // Stop sharing removes the link.
                Tap(Resource.Id.btnShare);
                // Neutral stops sharing.
                PressDialogButton(DialogButtonType.Neutral);
                Assert.False(MealPlanner.GetDefaultMealPlanner().IsShared);
            }
            finally
            {
                Purchases.BillingClient.GrantPurchaseForTest("garnolio_pro_upgrade", false);
                DataModel.Licensing.Instance.PromptToUpgrade(null).Wait();
            }
        }

        [Fact]
        public void The_planner_settings_set_the_first_day_of_the_week_and_add_and_delete_meal_types()
        {
            // Saved so the finally block can restore it.
            var firstDayOfWeek = MealCollection.Instance.FirstDayOfWeek;
            Open(typeof(MealPlannerPage));
            Tap(Resource.Id.btnSettings);
            var settings = Assert.IsType<MealPlannerSettingsPage>(Device.TopActivity);
            try
            {
                // A meal type added in its dialog is stored and listed.
                Tap(Resource.Id.btnAddMealType);
                Type(Resource.Id.txtName, "Elevenses");
                PressDialogButton(DialogButtonType.Positive);
                // 720 is the MealTime given to a type that is added with only a name.
                Assert.Equal(720, settings.MealTypes.Single(mt => mt.Name == "Elevenses").MealTime);
                Assert.Contains(new MealTypeRepository().GetAll(mt => mt.IsHidden == false), mt => mt.Name == "Elevenses");

                // The spinner's positions are taken to follow DayOfWeek, so Wednesday is position
                // 3.
                ViewOf<Spinner>(Resource.Id.cboStartWeekOn).SetSelection((int)DayOfWeek.Wednesday);
                Device.RunUntilIdle(50);
                Assert.Equal(DayOfWeek.Wednesday, MealCollection.Instance.FirstDayOfWeek);

                int position = settings.MealTypes.ToList().FindIndex(mt => mt.Name == "Elevenses");
                ViewOf<ListView>(Resource.Id.lvwMealTypes).GetRowView(position).FindViewById<ImageButton>(Resource.Id.btnDelete).PerformClick();
                Device.RunUntilIdle(50);
                Assert.DoesNotContain(settings.MealTypes, mt => mt.Name == "Elevenses");
                // A deleted meal type is hidden rather than removed from storage.
                Assert.True(new MealTypeRepository().GetAll(mt => mt.Name == "Elevenses").Single().IsHidden);

                Device.Back();
                Device.RunUntilIdle(50);
                var planner = Assert.IsType<MealPlannerPage>(Device.TopActivity);
                // The week-start check applies only to the weekly calendar, which depends on the
                // stored calendar type.
                if (MealCollection.Instance.CalendarType == MealPlannerCalendarType.Weekly)
                {
                    Assert.Equal(DayOfWeek.Wednesday, planner.PageModel.MealDayGroups[0].Date.DayOfWeek);
                }
                MealEditPage.AddMeal(planner, "Toast", "1", DateTime.Today, false);
                Device.RunUntilIdle(50);
                var mealTypes = (ArrayAdapter)ViewOf<Spinner>(Resource.Id.cboMealType).Adapter;
                Assert.True(mealTypes.Count > 0);
                // EndsWith allows for text shown before the type name in each spinner entry.
                Assert.DoesNotContain(Enumerable.Range(0, mealTypes.Count), i => mealTypes.GetItem(i).ToString().EndsWith("Elevenses"));
            }
            finally
            {
                MealCollection.Instance.FirstDayOfWeek = firstDayOfWeek;
            }
        }

        [Fact]
        public void Items_are_copied_to_another_list_pasted_from_the_clipboard_and_added_from_the_favourites()
        {
            Open(typeof(ShoppingListPage));
            var page = (ShoppingListPage)Device.TopActivity;
            var source = page.SelectedShoppingList;
            Type(Resource.Id.txtNewItem, "Baking soda");
            Tap(Resource.Id.btnAdd);
            // AddNew returns a task; Result blocks until the list exists.
            var target = ShoppingList.AddNew("Copy target").Result;
            Device.RunUntilIdle(50);

            // Copying offers the other lists and the source's unchecked items, all checked.
            Tap(Resource.Id.btnFilter);
            var addPage = Assert.IsType<AddToShoppingListPage>(Device.TopActivity);
            var lists = (ArrayAdapter)ViewOf<Spinner>(Resource.Id.cboShoppingLists).Adapter;
            // The source list is not offered as a target.
            Assert.DoesNotContain(source.Name, Enumerable.Range(0, lists.Count).Select(i => lists.GetItem(i).ToString()));
            // The target's index is counted in the lists without the source, which is assumed to
            // match the spinner's order.
            ViewOf<Spinner>(Resource.Id.cboShoppingLists).SetSelection(ShoppingListCollection.Instance.List.Where(sl => sl.Id != source.Id).ToList().IndexOf(target));
            Assert.Contains(addPage.Items, i => i.Name == "Baking soda" && i.IsChecked);
            Tap(Resource.Id.btnAdd);
            Assert.Contains(new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == target.Id), i => i.Name == "Baking soda");

            // Pasting offers one item per line of the clipboard's text.
            Device.Clipboard.PrimaryClip = ClipData.NewPlainText("Text", "Rice\r\n\r\n  Oat milk ");
            Tap(Resource.Id.btnOverflow);
            ((MenuWindow)Device.TopWindow).Pick(Resource.Id.menu_item_paste_clipboard);
            Device.RunUntilIdle(50);
            addPage = Assert.IsType<AddToShoppingListPage>(Device.TopActivity);
            Assert.Equal(new[] { "Rice", "Oat milk" }, addPage.Items.Select(i => i.Name));
            // Pasting targets the list that is open.
            Assert.Equal(source, addPage.SelectedShoppingList);
            Tap(Resource.Id.btnAdd);
            var pasted = new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == source.Id).Select(i => i.Name).ToList();
            Assert.Contains("Rice", pasted);
            Assert.Contains("Oat milk", pasted);

            // The favourites are the items added before, most used first, none checked.
            var favouriteItem = new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == source.Id && i.Name == "Baking soda").Single();
            // Deleting the item takes it off the list, so adding it back from the favourites can
            // be seen at the end.
            favouriteItem.IsDeleted = true;
            favouriteItem.SaveChanges().Wait();
            Tap(Resource.Id.btnAddFavourites);
            addPage = Assert.IsType<AddToShoppingListPage>(Device.TopActivity);
            Assert.All(addPage.Items, i => Assert.False(i.IsChecked));
            // Names are matched ignoring case, and the message on the next line lists the names
            // offered if none matches.
            int position = addPage.Items.FindIndex(i => string.Equals(i.Name, "Baking soda", StringComparison.OrdinalIgnoreCase));
            Assert.True(position >= 0, string.Join(", ", addPage.Items.Select(i => i.Name)));
            ViewOf<ListView>(Resource.Id.lvwItems).GetRowView(position).FindViewById<CheckBox>(Resource.Id.cbxIsChecked).PerformClick();
            // Checking one favourite updates the count text to 1.
            Assert.Equal(string.Format(Localization.Core.AppResources.AddToShoppingList_NUMBEROFITEMS_selected, 1), ViewOf<TextView>(Resource.Id.txtSelectedCount).Text);
            Tap(Resource.Id.btnAdd);
            Assert.Contains(new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == source.Id && i.IsDeleted == false), i => string.Equals(i.Name, "Baking soda", StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void An_item_edited_in_its_dialog_is_renamed_and_filed_under_the_category_chosen_and_checked_items_are_deleted()
        {
            Open(typeof(ShoppingListPage));
            var page = (ShoppingListPage)Device.TopActivity;
            var shoppingList = page.SelectedShoppingList;
            Type(Resource.Id.txtNewItem, "Flour");
            Tap(Resource.Id.btnAdd);

            var list = ViewOf<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.lvwShoppingListItems);
            int position = page.SelectedShoppingListShoppingListDisplayItems.ToList().FindIndex(d => d.Name == "Flour");
            list.GetRowHolder(position).ItemView.FindViewById<ImageButton>(Resource.Id.btnEditItem).PerformClick();
            Device.RunUntilIdle(50);
            var category = ShoppingListCategoryCollection.Instance.List.Last();
            Type(Resource.Id.ShoppingListItemEdit_txtName, "Bread flour");
            // The spinner position is the category's index in UserSelectableList, not in the full
            // List.
            ViewOf<Spinner>(Resource.Id.ShoppingListItemEdit_cboCategories).SetSelection(ShoppingListCategoryCollection.Instance.UserSelectableList.FindIndex(c => c.Id == category.Id));
            PressDialogButton(DialogButtonType.Positive);

            var item = new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == shoppingList.Id && i.Name == "Bread flour" && i.IsDeleted == false).Single();
            // The chosen category is stored against the item's new name, so a lookup by that name
            // returns it.
            Assert.Equal(category.Id, ShoppingListCategoryItemCollection.Instance.GetNearestShoppingListCategoryByName("Bread flour").Id);

            position = page.SelectedShoppingListShoppingListDisplayItems.ToList().FindIndex(d => d.Name == "Bread flour");
            list.GetRowHolder(position).ItemView.FindViewById<CheckBox>(Resource.Id.cbkItemChecked).PerformClick();
            Device.RunUntilIdle(400);
            // The delete button opens a menu, and deleting the checked items is one of its
            // entries.
            Tap(Resource.Id.btnDelete);
            ((MenuWindow)Device.TopWindow).Pick(Resource.Id.menu_item_delete_checked);
            Device.RunUntilIdle(50);

            Assert.DoesNotContain(new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == shoppingList.Id && i.IsDeleted == false), i => i.Id == item.Id);
            Assert.DoesNotContain(page.SelectedShoppingListShoppingListDisplayItems, d => d.Name == "Bread flour");
        }

        [Fact]
        public void The_shopping_list_settings_add_a_category_and_keep_the_display_switches()
        {
            // Saved and restored, because clicking the switch writes the shared setting at once.
            bool combineSimilarItems = ShoppingListCollection.ShoppingListCombineSimilarItems;
            Open(typeof(ShoppingListSettingsPage));
            try
            {
                Type(Resource.Id.txtNewItem, "Garden centre");
                Tap(Resource.Id.imgAdd);
                Assert.Contains(ShoppingListCategoryCollection.Instance.List, c => c.Name == "Garden centre");
                Assert.Contains(new ShoppingListCategoryRepository().GetAll(c => c.IsDeleted == false), c => c.Name == "Garden centre");
                var categories = ViewOf<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recycler_list);
                // There is one row per category, including the one just added.
                Assert.Equal(ShoppingListCategoryCollection.Instance.List.Count, categories.GetAdapter().ItemCount);

                var swtCombineSimilarItems = ViewOf<Switch>(Resource.Id.swtCombineSimilarItems);
                swtCombineSimilarItems.PerformClick();
                Assert.Equal(!combineSimilarItems, ShoppingListCollection.ShoppingListCombineSimilarItems);
            }
            finally
            {
                ShoppingListCollection.ShoppingListCombineSimilarItems = combineSimilarItems;
            }
        }

        [Fact]
        public void The_planner_shows_a_week_or_a_month_and_steps_forward_and_back()
        {
            var calendarType = MealCollection.Instance.CalendarType;
            var firstDayOfWeek = MealCollection.Instance.FirstDayOfWeek;
            // A fixed weekly, Monday-start calendar on a known date makes the week and month
            // bounds predictable. CurrentDate is reset to today afterwards, not to its earlier
            // value.
            MealCollection.Instance.CalendarType = MealPlannerCalendarType.Weekly;
            MealCollection.Instance.FirstDayOfWeek = DayOfWeek.Monday;
            MealCollection.Instance.CurrentDate = new DateTime(2026, 3, 18);
            try
            {
                Open(typeof(MealPlannerPage));
                var planner = (MealPlannerPage)Device.TopActivity;
                Assert.Equal(7, planner.PageModel.MealDayGroups.Count);
                Assert.Equal(1, ViewOf<GridView>(Resource.Id.gvwMealDayGroups).NumColumns);
                var weekStart = planner.PageModel.MealDayGroups[0].Date;
                Tap(Resource.Id.btnForward);
                // Forward moves the weekly view by exactly seven days.
                Assert.Equal(weekStart.AddDays(7), planner.PageModel.MealDayGroups[0].Date);
                Assert.Equal(MealCollection.Instance.CalendarShortDateDescription, ViewOf<TextView>(Resource.Id.txtPageTitle).Text);

                Tap(Resource.Id.btnCalendarType);
                Assert.Equal(MealPlannerCalendarType.Monthly, MealCollection.Instance.CalendarType);
                // Whole weeks from the Monday on or before the 1st: Sunday 1 March 2026 is in the
                // week of 23 February, Tuesday 31 March in the week that ends on 5 April.
                Assert.Equal(new DateTime(2026, 2, 23), planner.PageModel.MealDayGroups[0].Date);
                // Forty-two groups are six whole weeks of seven days.
                Assert.Equal(42, planner.PageModel.MealDayGroups.Count);
                Assert.Equal(7, ViewOf<GridView>(Resource.Id.gvwMealDayGroups).NumColumns);
                Tap(Resource.Id.btnBackward);
                // Back moves a whole month, and five weeks of that month show as 35 grid cells.
                Assert.Equal(new DateTime(2026, 1, 26), planner.PageModel.MealDayGroups[0].Date);
                Assert.Equal(35, ViewOf<GridView>(Resource.Id.gvwMealDayGroups).Count);

                // The date picker of the title jumps to the day chosen.
                Tap(Resource.Id.txtPageTitle);
                var picker = (Google.Android.Material.DatePicker.MaterialDatePicker)((AndroidX.Fragment.App.FragmentActivity)planner).SupportFragmentManager.Fragments.Last();
                // The picker's Selection is UTC milliseconds since the Unix epoch. The monthly
                // view then starts on the Monday on or before the 1st of the chosen month.
                picker.Selection = new DateTimeOffset(new DateTime(2026, 7, 4, 0, 0, 0, DateTimeKind.Utc)).ToUnixTimeMilliseconds();
                PressDialogButton(DialogButtonType.Positive);
                Assert.Equal(new DateTime(2026, 6, 29), planner.PageModel.MealDayGroups[0].Date);
            }
            finally
            {
                MealCollection.Instance.CalendarType = calendarType;
                MealCollection.Instance.FirstDayOfWeek = firstDayOfWeek;
                MealCollection.Instance.CurrentDate = DateTime.Today;
            }
        }

        [Fact]
        public void A_shopping_list_is_shared_as_text_and_printed()
        {
            Open(typeof(ShoppingListPage));
            var page = (ShoppingListPage)Device.TopActivity;
            Type(Resource.Id.txtNewItem, "Sparkling water");
            Tap(Resource.Id.btnAdd);

            Tap(Resource.Id.btnShare);
            // The last external intent is the chooser, and ExtraIntent holds the ActionSend intent
            // inside it.
            var shared = (Intent)Device.ExternalIntents.Last().GetParcelableExtra(Intent.ExtraIntent);
            Assert.Equal(Intent.ActionSend, shared.Action);
            Assert.Equal(page.SelectedShoppingList.GetTextDescription(true), shared.GetStringExtra(Intent.ExtraText));
            Assert.Contains("Sparkling water", shared.GetStringExtra(Intent.ExtraText));

            // The count before the tap shows that exactly one file is printed.
            int printed = Android.Print.PrintManager.PrintedFiles.Count;
            Tap(Resource.Id.btnPrint);
            Assert.Equal(printed + 1, Android.Print.PrintManager.PrintedFiles.Count);
            Assert.Equal(page.SelectedShoppingList.Description + ".pdf", System.IO.Path.GetFileName(Android.Print.PrintManager.PrintedFiles.Last()));
            // A PDF file begins with the %PDF header.
            Assert.StartsWith("%PDF", System.IO.File.ReadAllText(Android.Print.PrintManager.PrintedFiles.Last()));
        }

        [Fact]
        public void A_meal_tapped_on_the_planner_is_edited_and_then_deleted()
        {
            Open(typeof(MealPlannerPage));
            var planner = (MealPlannerPage)Device.TopActivity;
            var date = planner.PageModel.MealDayGroups[3].Date;
            var meal = new Meal { Title = "Pancakes", MealDate = date, MealTypeName = "Breakfast", Scale = "1" };
            meal.SaveChanges().Wait();
            Device.RunUntilIdle(50);
            planner.Refresh();

            // The first child of the day's meal layout is the view for its only meal.
            ViewOf<GridView>(Resource.Id.gvwMealDayGroups).GetRowView(3).FindViewById<LinearLayout>(Resource.Id.lnrMeals).GetChildAt(0).PerformClick();
            Device.RunUntilIdle(50);
            var editPage = Assert.IsType<MealEditPage>(Device.TopActivity);
            Assert.Equal("Pancakes", ViewOf<TextView>(Resource.Id.txtTitle).Text);
            Type(Resource.Id.txtTitle, "Blueberry pancakes");
            Type(Resource.Id.txtNotes, "Double batch");
            Tap(Resource.Id.btnSave);

            // The meal is edited in place, with the same Id and no new meal made.
            var edited = Assert.Single(MealCollection.Instance.GetMealsForDate(date), m => m.Id == meal.Id);
            Assert.Equal("Blueberry pancakes", edited.Title);
            Assert.Equal("Double batch", edited.Notes);
            Assert.Equal("Blueberry pancakes", planner.PageModel.MealDayGroups[3].Meals.Single(m => m.Value.Id == meal.Id).Value.Title);

            ViewOf<GridView>(Resource.Id.gvwMealDayGroups).GetRowView(3).FindViewById<LinearLayout>(Resource.Id.lnrMeals).GetChildAt(0).PerformClick();
            Device.RunUntilIdle(50);
            // Deleting from the edit page returns to the planner.
            Tap(Resource.Id.btnDelete);

            Assert.Same(planner, Device.TopActivity);
            Assert.DoesNotContain(MealCollection.Instance.GetMealsForDate(date), m => m.Id == meal.Id);
            // The deleted meal stays in storage, flagged as deleted.
            Assert.True(new MealRepository().GetAll(m => m.Id == meal.Id).All(m => m.IsDeleted));
        }
    }
}
