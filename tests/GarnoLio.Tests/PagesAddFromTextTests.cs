/*
 * Drives the add-from-text page on the test device the way a user would. Text arrives through a
 * plain-text send intent, dialogs are answered, text is selected in the scanned field and assigned
 * through the Add selection to menu, and recipes are saved from the edit page. Each test starts
 * the web service with default options in a using block, so the service runs only for that test,
 * and it turns the paid flag on first. First-run flags in AppSettings are set before sharing,
 * because they decide whether an introductory dialog appears ahead of the result.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Widget;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Sync;
using GarnoLio.DataModel;
using GarnoLio.Pages;
using GarnoLioService;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Recipe text shared to the app becomes a recipe on the add-from-text page, through the web
    /// service's stand-in started here: found whole, or partly found and completed from selections
    /// of the text, then saved on the edit page.
    /// </summary>
    [Collection("Core")]
    public class PagesAddFromTextTests : DevicePageTests
    {
        public PagesAddFromTextTests(CoreFixture fixture)
            : base(fixture)
        {
        }

        [Fact]
        public void Shared_text_with_title_ingredients_and_directions_opens_in_the_edit_page_and_is_saved()
        {
            using (StartService(new ServiceOptions()))
            {
                SetPro(true);
                // The flag is cleared so that the found-recipe dialog is shown and its title can
                // be checked.
                AppSettings.HasBeenShownAddFromTextRecipeFoundFirstRunMessage = false;
                // The text has the title first, then a serving line, a header before the
                // ingredients, and a numbered method.
                Share("Add from text lemon pancakes\nServes 4\nIngredients\n2 eggs\n100 g flour\nMethod\n1. Mix the eggs and flour.\n2. Fry in a pan.");

                WaitFor(() => Device.TopActivity is RecipeEditPage && Device.TopWindow is AlertDialog);
                Assert.Equal(string.Format(AppResources.RecipeScan_Found_recipe_RECIPE_TITLE, "Add from text lemon pancakes"), Device.TopWindow.Title);
                // Confirming the dialog leaves the edit page filled in from the found recipe.
                PressPositive();
                // The serving size comes from the serving line, and the ingredients header is not
                // part of the ingredients.
                Assert.Equal("4", Text(Resource.Id.txtServingSize));
                Assert.Equal("2 eggs\n100 g flour", Text(Resource.Id.txtIngredients));
                Menu(Resource.Id.menuItem_save);

                var saved = RecipeCollection.Instance.List.Single(r => r.Title == "Add from text lemon pancakes");
                // The step numbers of the method are not kept in the saved directions.
                Assert.Equal("Mix the eggs and flour.\nFry in a pan.", saved.Directions);
            }
        }

        [Fact]
        public void Shared_text_without_directions_gets_them_and_new_ingredients_from_selections_kept_across_recreation()
        {
            using (StartService(new ServiceOptions()))
            {
                SetPro(true);
                // The flag is cleared so that the first-run explanation appears before the notice
                // that directions are missing.
                AppSettings.HasBeenShownAddFromTextSetPropertyFirstRunMessage = false;
                var text = "Add from text barley soup\nIngredients\n100 g barley\n1 onion\nWhat to do\nSimmer the barley with the onion.\nSeason to taste.";
                Share(text);

                WaitFor(() => Device.TopWindow is AlertDialog);
                Assert.Equal(new RecipeAddFromText().ScanDirectionsFirstRunMessage, ((AlertDialog)Device.TopWindow).Message);
                PressPositive();
                Assert.Equal(string.Format(AppResources.RecipeScan_No_RECIPE_PROPERTY_found, AppResources.Recipe_Directions.ToLower()), Device.TopWindow.Title);
                PressPositive();
                // The whole shared text stays in the scanned field so that parts can be selected
                // from it.
                Assert.Equal(text, Text(Resource.Id.txtScannedText));

                // After this first added selection, a second first-run message appears, this one
                // about the other parts.
                AddSelectionTo("Simmer the barley with the onion.\nSeason to taste.", Resource.Id.txtDirections);
                WaitFor(() => Device.TopWindow is AlertDialog);
                Assert.Equal(new RecipeAddFromText().ScanOtherPartsFirstRunMessage, ((AlertDialog)Device.TopWindow).Message);
                PressPositive();

                // Recreating the activity checks that the selection already added survives, as the
                // checked menu item below shows.
                Device.TopActivity.Recreate();
                Device.RunUntilIdle(50);
                // The ingredients header is included in the selection but not in the saved
                // ingredients.
                AddSelectionTo("Ingredients\n100 g barley\n1 onion", Resource.Id.txtIngredients);
                WaitFor(() => Device.TopWindow == null);
                Menu(Resource.Id.menuItem_select);
                var parts = ((MenuWindow)Device.TopWindow).Menu;
                // Parts that already have a selection are checked in the menu, and notes were
                // never set.
                Assert.True(parts.FindItem(Resource.Id.txtDirections).IsChecked && !parts.FindItem(Resource.Id.txtNotes).IsChecked);
                // Closes the menu before saving.
                Back();

                // The first save moves from the add-from-text page to the edit page, and the
                // second save stores the recipe.
                Menu(Resource.Id.menuItem_save);
                WaitFor(() => Device.TopActivity is RecipeEditPage);
                Menu(Resource.Id.menuItem_save);
                var saved = RecipeCollection.Instance.List.Single(r => r.Title == "Add from text barley soup");
                Assert.Equal("100 g barley\n1 onion", saved.Ingredients);
                Assert.Equal("Simmer the barley with the onion.\nSeason to taste.", saved.Directions);
            }
        }

        [Fact]
        public void Text_over_the_limit_is_refused_whole_and_the_recipe_is_found_in_a_shorter_selection()
        {
            using (StartService(new ServiceOptions()))
            {
                SetPro(true);
                // The flag is set so that no found-recipe dialog stands between the add and the
                // edit page.
                AppSettings.HasBeenShownAddFromTextRecipeFoundFirstRunMessage = true;
                var recipe = "Add from text flapjack\nIngredients\n100 g oats\n50 g butter\nMethod\nMix and bake.";
                // The text is padded with x characters to one over the limit: the recipe, the
                // newline, and limit minus recipe length x's add up to limit plus one characters.
                var text = recipe + "\n" + new string('x', RecipeAddFromTextBase.TextMaximumLengthForAddRecipe - recipe.Length);
                Share(text);

                WaitFor(() => Device.TopWindow is AlertDialog);
                // Text over the limit is refused as a whole, before any scanning.
                Assert.Equal(AppResources.RecipeAddFromText_Text_too_long, Device.TopWindow.Title);
                PressPositive();
                Assert.Equal(text, Text(Resource.Id.txtScannedText));

                var field = (EditText)Device.TopActivity.FindViewById(Resource.Id.txtScannedText);
                // Selecting the first limit characters keeps the whole recipe and drops only the
                // last x.
                field.SetSelection(0, RecipeAddFromTextBase.TextMaximumLengthForAddRecipe);
                Menu(Resource.Id.menuItem_add);
                WaitFor(() => Device.TopActivity is RecipeEditPage);
                Assert.Equal("Add from text flapjack", Text(Resource.Id.txtTitle));
                Assert.Equal("100 g oats\n50 g butter", Text(Resource.Id.txtIngredients));
            }
        }

        /// <summary>
        /// Sends the text the way another app would, with a plain-text send intent, and waits until
        /// the add-from-text page is on top.
        /// </summary>
        private static void Share(string text)
        {
            var share = new Intent(Intent.ActionSend).SetType("text/plain");
            share.PutExtra(Intent.ExtraText, text);
            Device.StartActivity(share, null, -1);
            WaitFor(() => Device.TopActivity is RecipeEditAddFromTextPage);
        }

        /// <summary>
        /// Selects the text in the page's field and adds it to the part picked from Add selection to.
        /// </summary>
        private static void AddSelectionTo(string selection, int part)
        {
            var field = (EditText)Device.TopActivity.FindViewById(Resource.Id.txtScannedText);
            // This is an ordinal search for the first occurrence. The selection must appear in the
            // field text for the range to cover it.
            int start = field.Text.IndexOf(selection, StringComparison.Ordinal);
            field.SetSelection(start, start + selection.Length);
            Menu(Resource.Id.menuItem_select);
            ((MenuWindow)Device.TopWindow).Pick(part);
            Device.RunUntilIdle(50);
        }
    }
}
