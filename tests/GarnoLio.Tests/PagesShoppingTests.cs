using System;
using System.Linq;
using System.Reflection;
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
        private readonly IUIDispatcher fixtureDispatcher;
        private readonly IMessageBoxUtils fixtureMessageBoxUtils;

        public PagesShoppingTests(CoreFixture fixture)
        {
            // The pages run on this thread's looper with the app's own dispatcher and message boxes.
            Android.OS.Looper.PrepareMainLooper();
            ResourceTable.ResourceClass = typeof(Resource);
            Device.ResourcesFolder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(App).Assembly.Location), "Resources");
            fixtureDispatcher = ServiceLocator.UIDispatcher;
            fixtureMessageBoxUtils = ServiceLocator.MessageBoxUtils;
            ServiceLocator.UIDispatcher = new UIDispatcher();
            ServiceLocator.MessageBoxUtils = new MessageBoxUtils();
        }

        public void Dispose()
        {
            Device.Windows.Clear();
            foreach (var activity in Device.Activities.ToList())
            {
                activity.Finish();
            }
            Device.RunUntilIdle(50);
            ServiceLocator.UIDispatcher = fixtureDispatcher;
            ServiceLocator.MessageBoxUtils = fixtureMessageBoxUtils;
        }

        private static void Open(Type page, string parameters = null)
        {
            var intent = new Intent(Android.App.Application.Context, page);
            intent.PutExtra("Params", parameters ?? string.Empty);
            Device.StartActivity(intent, null, -1);
            Device.RunUntilIdle(50);
        }

        private static T ViewOf<T>(int id) where T : View
        {
            var window = Device.TopWindow;
            var view = window != null ? window.FindViewById(id) : null;
            return (T)(view ?? Device.TopActivity.FindViewById(id));
        }

        private static void Tap(int id)
        {
            ViewOf<View>(id).PerformClick();
            Device.RunUntilIdle(50);
        }

        private static void Type(int id, string text)
        {
            ViewOf<TextView>(id).Text = text;
        }

        private static void PressDialogButton(DialogButtonType button)
        {
            ((Android.App.AlertDialog)Device.TopWindow).GetButton((int)button).PerformClick();
            Device.RunUntilIdle(50);
        }

        private static ShoppingList FirstShoppingList()
        {
            return ShoppingListCollection.Instance.List[0];
        }

        [Fact]
        public void Items_added_on_the_shopping_list_page_are_stored_and_a_checked_one_stays_checked()
        {
            Open(typeof(MealPlannerPage));
            // The bottom bar leads to the shopping list.
            var bottomBar = ViewOf<Android.Support.Design.Widget.BottomNavigationView>(Resource.Id.bottomNavigationView);
            bottomBar.SelectedItemId = Resource.Id.miBottomNavigationShopping;
            Device.RunUntilIdle(50);
            var page = Assert.IsType<ShoppingListPage>(Device.TopActivity);
            var shoppingList = page.SelectedShoppingList;

            Type(Resource.Id.txtNewItem, "2 lemons");
            Tap(Resource.Id.btnAdd);
            Type(Resource.Id.txtNewItem, "Cheddar cheese");
            Tap(Resource.Id.btnAdd);

            var stored = new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == shoppingList.Id && i.IsDeleted == false);
            Assert.Contains(stored, i => i.Name == "2 lemons");
            Assert.Contains(stored, i => i.Name == "Cheddar cheese");
            Assert.Equal(string.Empty, ViewOf<TextView>(Resource.Id.txtNewItem).Text);

            var list = ViewOf<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.lvwShoppingListItems);
            int position = page.SelectedShoppingListShoppingListDisplayItems.ToList().FindIndex(d => d.Name == "2 lemons");
            list.GetRowHolder(position).ItemView.FindViewById<CheckBox>(Resource.Id.cbkItemChecked).PerformClick();
            Device.RunUntilIdle(400);

            var lemons = new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == shoppingList.Id && i.Name == "2 lemons").Single();
            Assert.True(lemons.IsChecked);
            Assert.NotNull(lemons.CheckedDate);
            Assert.False(new ShoppingListItemRepository().GetAll(i => i.ShoppingListId == shoppingList.Id && i.Name == "Cheddar cheese").Single().IsChecked);
        }

        [Fact]
        public void A_meal_added_on_the_planner_sends_its_recipe_ingredients_to_the_shopping_list()
        {
            var recipe = RecipeCollection.Instance.List.First(r => r.HasIngredients);
            Open(typeof(MealPlannerPage));
            var planner = Assert.IsType<MealPlannerPage>(Device.TopActivity);
            var day = planner.PageModel.MealDayGroups[0];
            Assert.Empty(day.Meals);

            // The day's add button opens the meal page for that day.
            var days = ViewOf<GridView>(Resource.Id.gvwMealDayGroups);
            days.GetRowView(0).FindViewById<Button>(Resource.Id.btnAddMeal).PerformClick();
            Device.RunUntilIdle(50);
            Assert.IsType<MealEditPage>(Device.TopActivity);
            Type(Resource.Id.txtTitle, recipe.Title);
            Type(Resource.Id.txtScale, "2");
            Tap(Resource.Id.btnSave);

            Assert.Same(planner, Device.TopActivity);
            var meal = Assert.Single(MealCollection.Instance.GetMealsForDate(day.Date));
            Assert.Equal(recipe.Title, meal.Title);
            Assert.Equal("2", meal.Scale);
            Assert.False(string.IsNullOrEmpty(meal.MealTypeName));

            // Select the meal and send it to the shopping list.
            Tap(Resource.Id.btnAddToShoppingList);
            Assert.Equal(MealPlannerPageMode.SelectingForAddToShoppingList, planner.PageModel.MealPlannerPageMode);
            days = ViewOf<GridView>(Resource.Id.gvwMealDayGroups);
            days.GetRowView(0).FindViewById<CheckBox>(Resource.Id.cbxIsChecked).PerformClick();
            Tap(Resource.Id.btnAddSelectedMeals);

            var addPage = Assert.IsType<AddToShoppingListPage>(Device.TopActivity);
            var expected = recipe.ScaledIngredientsAsLines("2").Select(l => l.UnformattedValue.Trim()).Where(l => l.Length > 0).ToList();
            Assert.Equal(expected, addPage.Items.Where(i => i.ItemType == AddToShoppingListItemType.Ingredient).Select(i => i.Name).ToList());
            var shoppingList = addPage.SelectedShoppingList;
            Tap(Resource.Id.btnAdd);

            Assert.Same(planner, Device.TopActivity);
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
            meal.SaveChanges().Wait();
            Device.RunUntilIdle(50);
            planner.Refresh();

            Tap(Resource.Id.btnCopyMoveMeals);
            // Without a selection there is nothing to move.
            Tap(Resource.Id.btnMove);
            Assert.Equal(MealPlannerPageMode.SelectingForCopyMove, planner.PageModel.MealPlannerPageMode);
            PressDialogButton(DialogButtonType.Positive);

            ViewOf<GridView>(Resource.Id.gvwMealDayGroups).GetRowView(1).FindViewById<CheckBox>(Resource.Id.cbxIsChecked).PerformClick();
            Tap(Resource.Id.btnMove);
            Assert.Equal(MealPlannerPageMode.Moving, planner.PageModel.MealPlannerPageMode);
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
            Assert.True(before.Count >= 3);

            Tap(Resource.Id.btnOverflow);
            ((MenuWindow)Device.TopWindow).Pick(Resource.Id.menu_item_manage_reorder);
            Device.RunUntilIdle(50);
            var reorderPage = Assert.IsType<ShoppingListReorderPage>(Device.TopActivity);
            var dragger = (Android.Support.V7.Widget.Helper.ItemTouchHelper)typeof(ShoppingListReorderPage)
                .GetField("mItemTouchHelper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reorderPage);
            dragger.Move(0, before.Count - 1);
            Device.RunUntilIdle(50);

            var expected = before.Skip(1).Concat(before.Take(1)).ToList();
            Assert.Equal(expected, ShoppingListCollection.Instance.List.Select(sl => sl.Id).ToList());
            var stored = new ShoppingListRepository().GetAll(sl => sl.IsDeleted == false).OrderBy(sl => sl.Position).Select(sl => sl.Id).ToList();
            Assert.Equal(expected, stored);
        }
    }
}
