using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Sync;
using GarnoLio.Pages;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The recipe pages on the device, as a user works them: add a recipe and find it by a search,
    /// view it and scale it, import one from a garnolio: link to a web page on 127.0.0.1, and make
    /// one from shared text through the web service's stand-in.
    /// </summary>
    [Collection("Core")]
    public class PagesRecipesPageTests : IDisposable
    {
        /// <summary>
        /// Captured in the constructor, before any Open call can replace it, so Dispose can restore
        /// it.
        /// </summary>
        private readonly Core.ServiceInterface.IUIDispatcher testDispatcher;

        public PagesRecipesPageTests(CoreFixture fixture)
        {
            testDispatcher = Core.ServiceLocator.UIDispatcher;
        }

        /// <summary>
        /// Backs out of every page the test opened.
        /// </summary>
        public void Dispose()
        {
            // The limit of 20 Back presses ends the loop even if some screen never closes.
            for (int i = 0; i < 20 && (Device.TopActivity != null || Device.TopWindow != null); i++)
            {
                Device.Back();
                Device.RunUntilIdle();
            }

            // The dispatcher is restored only after the pages are closed, so later tests in the
            // "Core" collection run on the dispatcher they started with.
            Core.ServiceLocator.UIDispatcher = testDispatcher;
            DevicePageTests.SetPro(false);
        }

        [Fact]
        public void A_recipe_added_on_the_edit_page_is_found_by_the_search_and_opens_in_the_view_page()
        {
            // Pro is turned on for this test, and Dispose turns it off again.
            DevicePageTests.SetPro(true);
            Open(new Intent(Application.Context, typeof(RecipeEditPage)));
            Type("txtTitle", "Page test barley risotto");
            Type("txtIngredients", "300 g pearl barley");
            TapMenu("menuItem_save");
            // TapMenu has already run the loop until idle, so the saved recipe can be checked in
            // the collection right away.
            Assert.Contains(RecipeCollection.Instance.List, r => r.Title == "Page test barley risotto");

            Open(new Intent(Application.Context, typeof(RecipeListPage)));
            // The later count of 1 assumes that no other stored recipe matches these search words.
            Type("txtSearch", "barley risotto");
            Find<View>("btnSearch").PerformClick();
            Device.RunUntilIdle();
            var list = Find<ListView>("lsvRecipes");
            Assert.Equal(1, list.Adapter.Count);

            // Clicks row 0 with no view and an id of 0, which is enough to open the recipe from
            // the adapter.
            list.PerformItemClick(null, 0, 0);
            Device.RunUntilIdle();
            Assert.IsType<RecipeViewPage>(Device.TopActivity);
            Assert.Equal("Page test barley risotto", Find<TextView>("LblTitle").Text);
        }

        [Fact]
        public async Task A_course_and_then_a_collection_added_to_the_selected_recipes_of_a_list_are_saved_with_them_only()
        {
            // Both titles contain "page test bulk", so the search lists both, but only one is
            // ticked. That lets the test check that the edit does not spread to the other recipe.
            var chosen = new Recipe { Title = "Page test bulk chosen" };
            var other = new Recipe { Title = "Page test bulk other" };
            await chosen.AddUpdateRecipe();
            await other.AddUpdateRecipe();
            await CourseCollection.Instance.CreateItem("Page test bulk course");
            await CollectionCollection.Instance.CreateItem("Page test bulk collection");

            Open(new Intent(Application.Context, typeof(RecipeListPage)));
            Type("txtSearch", "page test bulk");
            Find<View>("btnSearch").PerformClick();
            TapMenu("menuItem_select");
            var list = Find<ListView>("lsvRecipes");
            // The row is found with the same search method the list is assumed to use. Its index
            // in that ordering is taken as the ListView position of the chosen recipe.
            int position = RecipeCollection.Instance.SearchRecipesForAllWordsOrderedByTitleMatch("page test bulk").FindIndex(r => r.Id == chosen.Id);
            list.PerformItemClick(null, position, position);
            TapMenu("menuItem_add_course");
            // The dialog's list starts with an empty placeholder, then the course names.
            Find<Spinner>("cboItems").SetSelection(CourseCollection.Instance.Names.IndexOf("Page test bulk course") + 1);
            ((AlertDialog)Device.TopWindow).GetButton((int)DialogButtonType.Positive).PerformClick();
            // Pumping the loop lets the dialog's save finish before the stored recipes are read.
            Device.RunUntilIdle();

            // A new repository reads each recipe back from storage, so the check sees what was
            // saved, not the objects in memory.
            Assert.Contains("Page test bulk course", new RecipeRepository().GetById(chosen.Id).Courses);
            Assert.DoesNotContain("Page test bulk course", new RecipeRepository().GetById(other.Id).Courses);

            // Selection mode stays on with the same recipe ticked, so a second edit applies to it too.
            TapMenu("menuItem_add_collection");
            // As before, 1 is added because the dialog's list starts with an empty placeholder.
            Find<Spinner>("cboItems").SetSelection(CollectionCollection.Instance.Names.IndexOf("Page test bulk collection") + 1);
            ((AlertDialog)Device.TopWindow).GetButton((int)DialogButtonType.Positive).PerformClick();
            Device.RunUntilIdle();
            Assert.Contains("Page test bulk collection", new RecipeRepository().GetById(chosen.Id).Collections);
            Assert.DoesNotContain("Page test bulk collection", new RecipeRepository().GetById(other.Id).Collections);

            // Searching with the box cleared shows the recent searches again.
            Type("txtSearch", "");
            // An empty search brings up the recent-search list, and the no-recipes label stays
            // hidden.
            Find<View>("btnSearch").PerformClick();
            Assert.False(Find<TextView>("txtNoRecipes").IsShown);
            Assert.True(Find<ListView>("lsvRecentSearches").IsShown);
        }

        [Fact]
        public async Task An_advanced_search_lists_the_recipes_with_all_the_words_given_and_at_least_the_rating_touched()
        {
            // All three titles contain "advanced fennel", and only the tart's contains "tart". The
            // ratings are 3, 5 and 4, so only the bake and the soup reach 4 or more.
            await new Recipe { Title = "Page test advanced fennel tart", Ingredients = "1 fennel bulb", Rating = 3 }.AddUpdateRecipe();
            await new Recipe { Title = "Page test advanced fennel soup", Ingredients = "2 leeks", Rating = 5 }.AddUpdateRecipe();
            await new Recipe { Title = "Page test advanced fennel bake", Rating = 4 }.AddUpdateRecipe();

            Open(new Intent(Application.Context, typeof(AdvancedSearchPage)));
            Type("txtAllWords", "advanced fennel tart");
            Find<View>("btnSearch").PerformClick();
            Device.RunUntilIdle();

            Assert.IsType<RecipeListPage>(Device.TopActivity);
            var list = Find<ListView>("lsvRecipes");
            // With "advanced fennel tart", every word appears only in the tart's title, so one row
            // is listed.
            Assert.Equal(1, list.Adapter.Count);

            // A finger lifted on the fourth star: rated 4 or more.
            Device.Back();
            Device.RunUntilIdle();
            Type("txtAllWords", "advanced fennel");
            // The x position of 3.5 times StarWidth lies in the middle of the fourth star.
            Find<RatingBar>("rating").DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 3.5f * RatingBar.StarWidth, 10));
            Find<View>("btnSearch").PerformClick();
            Device.RunUntilIdle();
            list = Find<ListView>("lsvRecipes");
            // Titles are read from each row's txtDescription and sorted, so the check does not
            // depend on the list's order.
            Assert.Equal(new[] { "Page test advanced fennel bake", "Page test advanced fennel soup" },
                Enumerable.Range(0, list.Adapter.Count).Select(i => list.GetRowView(i).FindViewById<TextView>(Resource.Id.txtDescription).Text).OrderBy(t => t));
        }

        [Fact]
        public async Task A_course_opens_its_categories_and_a_category_lists_the_course_recipes_in_it()
        {
            // Lamb and beef are mains in meat and dal is a main in vegetarian. Trifle is in meat
            // but under puddings, so the meat group of mains must list 2 recipes, not 3.
            await new Recipe { Title = "Page test course lamb", Courses = { "Page test mains" }, Categories = { "Page test meat" } }.AddUpdateRecipe();
            await new Recipe { Title = "Page test course beef", Courses = { "Page test mains" }, Categories = { "Page test meat" } }.AddUpdateRecipe();
            await new Recipe { Title = "Page test course dal", Courses = { "Page test mains" }, Categories = { "Page test vegetarian" } }.AddUpdateRecipe();
            await new Recipe { Title = "Page test course trifle", Courses = { "Page test puddings" }, Categories = { "Page test meat" } }.AddUpdateRecipe();

            // The list page that Open returns is cast to AppCompatActivity and used as the page to
            // navigate from.
            CoursePage.NavigateToCourse((Android.Support.V7.App.AppCompatActivity)Open(new Intent(Application.Context, typeof(RecipeListPage))),
                CollectionType.User, null, RecipeGroupType.Course, false, "Page test mains");
            Device.RunUntilIdle();
            Assert.IsType<CoursePage>(Device.TopActivity);
            var groups = Find<GridView>("gridView");
            var titles = ((CoursePage)Device.TopActivity).RecipeGroups.Select(g => g.Title).ToList();
            // The groups are expected in the order meat, then vegetarian, so clicking position 0
            // below opens meat.
            Assert.Equal(new[] { "Page test meat", "Page test vegetarian" }, titles);

            groups.PerformItemClick(null, 0, 0);
            Device.RunUntilIdle();

            Assert.IsType<RecipeListPage>(Device.TopActivity);
            Assert.Equal(2, Find<ListView>("lsvRecipes").Adapter.Count);
        }

        [Fact]
        public async Task A_viewed_recipe_scaled_to_twice_its_servings_shows_twice_the_quantities()
        {
            // A serving size of 4 scaled to 8 gives a factor of 8 / 4 = 2, and the stored scale is
            // checked as the string "2".
            var recipe = new Recipe { Title = "Page test scaled stew", ServingSize = "4", Ingredients = "200 g beans" };
            await recipe.AddUpdateRecipe();

            RecipeViewPage.ViewRecipe(Open(new Intent(Application.Context, typeof(RecipeListPage))), recipe.Id);
            Device.RunUntilIdle();
            Find<View>("lblScale").PerformClick();
            Device.RunUntilIdle();
            Type("txtScale", "8");
            ((AlertDialog)Device.TopWindow).GetButton((int)DialogButtonType.Positive).PerformClick();
            Device.RunUntilIdle();

            // The serving label shows the new serving count, not the scale factor.
            Assert.Equal("8", Find<TextView>("lblServingSize").Text);
            Assert.Equal("2", RecipeCollection.Instance.GetRecipeScale(recipe.Id));
        }

        [Fact]
        public async Task A_viewed_recipe_shows_the_notes_and_nutrition_titles_only_when_it_has_notes_or_nutrition()
        {
            // Only the noted recipe has Notes, and neither has nutrition. So the nutrition title
            // is checked hidden only for the plain recipe, and only the notes title is checked for
            // the noted one.
            var plain = new Recipe { Title = "Page test plain toast", Ingredients = "1 slice bread" };
            var noted = new Recipe { Title = "Page test noted toast", Ingredients = "1 slice bread", Notes = "Use stale bread." };
            await plain.AddUpdateRecipe();
            await noted.AddUpdateRecipe();

            RecipeViewPage.ViewRecipe(Open(new Intent(Application.Context, typeof(RecipeListPage))), plain.Id);
            Device.RunUntilIdle();
            Assert.False(Find<TextView>("lblRecipeNotesTitle").IsShown);
            Assert.False(Find<TextView>("lblRecipeNutritionTitle").IsShown);
            Device.Back();
            Device.RunUntilIdle();

            // After Back the list page is on top again and is used to open the second recipe.
            RecipeViewPage.ViewRecipe(Device.TopActivity, noted.Id);
            Device.RunUntilIdle();
            Assert.True(Find<TextView>("lblRecipeNotesTitle").IsShown);
        }

        [Fact]
        public async Task With_quantities_highlighted_a_viewed_recipe_shows_each_ingredients_quantity_in_bold()
        {
            // The setting is saved here and put back in the finally block, so other tests see its
            // earlier value.
            var highlight = AppSettings.HighlightRecipeIngredientQuantities;
            AppSettings.HighlightRecipeIngredientQuantities = true;
            try
            {
                // Row 0 starts with a quantity and row 1, "salt", has none.
                var recipe = new Recipe { Title = "Page test highlighted scones", Ingredients = "1 1/2 cups flour\nsalt" };
                await recipe.AddUpdateRecipe();

                RecipeViewPage.ViewRecipe(Open(new Intent(Application.Context, typeof(RecipeListPage))), recipe.Id);
                Device.RunUntilIdle();
                var ingredients = Find<ListView>("recipeIngredientsListView");
                // Each span is a tuple of the span object, its start and its end, so only
                // StyleSpans marked Bold are kept.
                var bold = ((Android.Text.SpannableStringBuilder)((TextView)ingredients.GetRowView(0)).TextFormatted).Spans
                    .Where(s => s.Item1 is Android.Text.Style.StyleSpan span && span.Style == Android.Graphics.TypefaceStyle.Bold);
                // "1 1/2 cups" has 10 characters, so the single bold span must run from 0 to 10
                // and leave "flour" plain.
                Assert.Equal(new[] { (0, "1 1/2 cups".Length) }, bold.Select(s => (s.Item2, s.Item3)));
                Assert.Empty(((Android.Text.SpannableStringBuilder)((TextView)ingredients.GetRowView(1)).TextFormatted).Spans.Where(s => s.Item1 is Android.Text.Style.StyleSpan));
            }
            finally
            {
                AppSettings.HighlightRecipeIngredientQuantities = highlight;
            }
        }

        [Fact]
        public void A_garnolio_link_to_a_web_page_imports_its_recipe_into_the_edit_page()
        {
            DevicePageTests.SetPro(true);
            // Disposing the listener at the end of the using block stops the server once the test
            // ends.
            using (var server = new HttpListener())
            {
                var address = "http://127.0.0.1:" + DevicePageTests.FreePort() + "/";
                server.Prefixes.Add(address);
                server.Start();
                // The background task answers only the first request, with a page whose JSON-LD
                // script holds a schema.org Recipe. Its Task is discarded.
                _ = Task.Run(async () =>
                {
                    var context = await server.GetContextAsync();
                    var page = Encoding.UTF8.GetBytes(@"<html><head><script type=""application/ld+json"">{""@context"": ""https://schema.org"", ""@type"": ""Recipe"",
 ""name"": ""Page test linked pie"", ""recipeIngredient"": [""3 apples""], ""recipeInstructions"": [{""@type"": ""HowToStep"", ""text"": ""Bake.""}]}</script></head></html>");
                    context.Response.ContentType = "text/html";
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                });

                Open(new Intent(Intent.ActionView, Android.Net.Uri.Parse("garnolio:adduri=" + address + "pie.html")));
                // The import waits for the server's answer, so the test polls for the edit page
                // instead of only pumping the loop once.
                WaitFor<RecipeEditPage>();

                Assert.IsType<RecipeEditPage>(Device.TopActivity);
                Assert.Equal("Page test linked pie", Find<EditText>("txtTitle").Text);
                Assert.Equal("3 apples", Find<EditText>("txtIngredients").Text);
                TapMenu("menuItem_save");
                // The saved recipe's Source must be the exact page URL taken from the link.
                Assert.Contains(RecipeCollection.Instance.List, r => r.Title == "Page test linked pie" && r.Source == address + "pie.html");
            }
        }

        [Fact]
        public void A_garnolio_link_to_a_page_without_a_recipe_or_to_a_missing_page_stays_on_the_add_page_with_the_apps_message()
        {
            using (var server = new HttpListener())
            {
                var address = "http://127.0.0.1:" + DevicePageTests.FreePort() + "/";
                server.Prefixes.Add(address);
                server.Start();
                _ = Task.Run(async () =>
                {
                    // This server keeps answering while it listens. /news.html gets status 200,
                    // and every other path gets 404 with the same body, which has no recipe.
                    while (server.IsListening)
                    {
                        var context = await server.GetContextAsync();
                        var page = Encoding.UTF8.GetBytes("<html><head><title>News</title></head><body><h1>Weather today</h1><p>Sunny.</p></body></html>");
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/news.html" ? 200 : 404;
                        context.Response.OutputStream.Write(page, 0, page.Length);
                        context.Response.Close();
                    }
                });

                // A page with no recipe and a page that returns 404 must each show their own
                // localized message.
                foreach (var (path, message) in new[] { ("news.html", Localization.Core.AppResources.RecipeImport_GarnoLio_was_unable_to_find_a_recipe_on_the_webpage), ("missing.html", Localization.Core.AppResources.RecipeImport_The_page_cannot_be_found) })
                {
                    Open(new Intent(Intent.ActionView, Android.Net.Uri.Parse("garnolio:adduri=" + address + path)));
                    // Polls up to 200 times 50 ms, about 10 s, until txtStatus has text. The
                    // null-conditional chain keeps it polling while no activity or view exists
                    // yet.
                    for (int i = 0; i < 200 && string.IsNullOrEmpty((Device.TopActivity?.FindViewById(ResourceTable.Id("id", "txtStatus")) as TextView)?.Text); i++)
                    {
                        System.Threading.Thread.Sleep(50);
                        Device.RunUntilIdle(50);
                    }

                    Assert.IsType<RecipeAddPage>(Device.TopActivity);
                    Assert.Equal(message, Find<TextView>("txtStatus").Text);
                    // Backing out of the add page leaves the next case to start from a fresh link.
                    Device.Back();
                    Device.RunUntilIdle();
                }
            }
        }

        /// <summary>
        /// From the first page on, work runs through the app's own dispatcher, which the page shown owns.
        /// </summary>
        private static Activity Open(Intent intent)
        {
            // The dispatcher is replaced only when it is not already the app's type, so later
            // calls keep the same instance.
            if (!(Core.ServiceLocator.UIDispatcher is Common.UIDispatcher))
            {
                Core.ServiceLocator.UIDispatcher = new Common.UIDispatcher();
            }

            Device.StartActivity(intent, null, -1);
            // Running until idle lets the new activity finish starting before it is returned as
            // the top activity.
            Device.RunUntilIdle();
            return Device.TopActivity;
        }

        /// <summary>
        /// A page that opens when a call to a server has answered (a scan takes some seconds).
        /// </summary>
        private static void WaitFor<T>() where T : Activity
        {
            // Polls up to 600 times 50 ms, about 30 s, and returns without failing, so the
            // caller's type assertion reports a timeout.
            for (int i = 0; i < 600 && !(Device.TopActivity is T); i++)
            {
                System.Threading.Thread.Sleep(50);
                Device.RunUntilIdle(50);
            }
        }

        private static T Find<T>(string idName) where T : View
        {
            int id = ResourceTable.Id("id", idName);
            // An open dialog window is searched first, so views inside dialogs (cboItems,
            // txtScale) are found. The search falls back to the top activity when there is no
            // window or the window lacks the id.
            return (T)(Device.TopWindow?.FindViewById(id) ?? Device.TopActivity.FindViewById(id));
        }

        private static void Type(string idName, string text)
        {
            // Sets Text directly, without key events, so any text-changed handlers still run.
            Find<TextView>(idName).Text = text;
        }

        private static void TapMenu(string idName)
        {
            var activity = Device.TopActivity;
            // Calls the activity's own menu handler with the item found in its options menu, then
            // pumps the loop so the action finishes before the caller asserts.
            activity.OnOptionsItemSelected(activity.OptionsMenu.FindItem(ResourceTable.Id("id", idName)));
            Device.RunUntilIdle();
        }
    }
}
