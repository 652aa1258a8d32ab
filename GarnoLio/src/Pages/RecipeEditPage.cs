/*
 * Opens a recipe editor through static entry points, each of which packs a
 * RecipeEditPageNavigationParameters into the "Params" extra. OnCreate unpacks it and picks the
 * recipe to work on: a copy of the stored recipe (with Id and ShareId cleared when duplicating),
 * the unsaved recipe passed in, or a new empty one. EditingRecipe is the page's working copy. The
 * text boxes are filled from it on create and written back to it only in Save, while the course,
 * category and collection dialogs write to it as soon as they close. Save checks the title and,
 * for a recipe not yet stored, the free version's limit before AddUpdateRecipe and Finish.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Views;
using Localization.Core;

namespace GarnoLio.Pages
{
    /// <summary>
    /// The serialized "Params" of the recipe edit page: a saved recipe to edit or duplicate, or a
    /// new one (empty, imported or scanned) to add.
    /// </summary>
    public class RecipeEditPageNavigationParameters
    {
        /// <summary>
        /// Id of the stored recipe to load. When it is null, or no stored recipe has it, OnCreate
        /// falls back to Recipe or to an empty recipe.
        /// </summary>
        public string RecipeId { get; set; }

        /// <summary>
        /// Only takes effect with RecipeId set. The copy's Id and ShareId are cleared, so it gets
        /// the new-recipe caption and Save applies the free version's limit to it.
        /// </summary>
        public bool IsDuplicate { get; set; }

        /// <summary>
        /// Picks the editor box that gets focus on open. Values other than Ingredients, Directions
        /// and Notes leave focus to the layout.
        /// </summary>
        public RecipeViewTabId RecipeViewTabId { get; set; }

        /// <summary>
        /// An unsaved recipe to start from, as an import or a scan made it.
        /// </summary>
        public Recipe Recipe { get; set; }

        /// <summary>
        /// The recipe was found whole in a text: the page tells a new user how to go on.
        /// </summary>
        public bool IsAddFromText { get; set; }
    }

    /// <summary>
    /// Adds or edits a recipe: its title, servings, times, ingredients, directions, notes, source,
    /// courses, categories and collections. Save writes it and goes back.
    /// </summary>
    [Activity(Label = "RecipeEditPage")]
    public class RecipeEditPage : BasePage, ISelectItemEditDialogListener
    {
        /// <summary>
        /// Read once in OnCreate. A missing or unreadable extra gives defaults, which edit an empty
        /// recipe.
        /// </summary>
        private RecipeEditPageNavigationParameters parameters;

        /// <summary>
        /// Typed fields reach this object only when Save runs; the three lists reach it as soon as
        /// their dialogs close.
        /// </summary>
        public Recipe EditingRecipe { get; private set; }

        /// <summary>
        /// Opens the page on an empty recipe, once the free version's limit allows one more.
        /// </summary>
        public static async Task NewRecipe(Activity activity)
        {
            if (await LicensingCore.CanImportFile(1, activity))
            {
                Open(activity, new RecipeEditPageNavigationParameters());
            }
        }

        public static void EditRecipe(Activity activity, string recipeId, RecipeViewTabId recipeViewTabId)
        {
            // The tab the user was viewing travels with the id, so OnCreate can focus the matching
            // box.
            Open(activity, new RecipeEditPageNavigationParameters { RecipeId = recipeId, RecipeViewTabId = recipeViewTabId });
        }

        /// <summary>
        /// Opens the page on a copy of a saved recipe, once the free version's limit allows one more.
        /// </summary>
        public static async Task DuplicateRecipe(Activity activity, string recipeId)
        {
            if (await LicensingCore.CanImportFile(1, activity))
            {
                Open(activity, new RecipeEditPageNavigationParameters { RecipeId = recipeId, IsDuplicate = true });
            }
        }

        /// <summary>
        /// Asks for the web address of a recipe page and imports it.
        /// </summary>
        public static Task ImportRecipe(Activity activity)
        {
            NavigationHelper.Navigate(activity, typeof(RecipeAddPage));
            return Task.CompletedTask;
        }

        public static Task ScanRecipeFromPhoto(Activity activity)
        {
            // The mode travels as its name. The scan page compares the string to PDF and treats
            // anything else as Photo; it comes back here through AddRecipe.
            NavigationHelper.Navigate(activity, typeof(RecipeEditShareScanPage), ScanPageMode.Photo.ToString());
            return Task.CompletedTask;
        }

        public static Task ScanRecipeFromPdf(Activity activity)
        {
            NavigationHelper.Navigate(activity, typeof(RecipeEditShareScanPage), ScanPageMode.PDF.ToString());
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens the page on a recipe not saved yet, such as one imported or scanned.
        /// </summary>
        public static void AddRecipe(Activity activity, Recipe recipe, bool isAddFromText = false)
        {
            // IsAddFromText makes OnCreate show the first-run message for a recipe found whole in
            // text.
            Open(activity, new RecipeEditPageNavigationParameters { Recipe = recipe, IsAddFromText = isAddFromText });
        }

        private static void Open(Activity activity, RecipeEditPageNavigationParameters parameters)
        {
            // Every entry point funnels here, and OnCreate reads the same object back from the
            // "Params" extra.
            NavigationHelper.Navigate(activity, typeof(RecipeEditPage), ParameterSerializer.Serialize(parameters));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RecipeEditPage);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // A null result gives defaults: no RecipeId and no Recipe, so an empty recipe is
            // edited.
            parameters = ParameterSerializer.Deserialize<RecipeEditPageNavigationParameters>(Intent.GetStringExtra("Params"))
                ?? new RecipeEditPageNavigationParameters();

            // Starts empty; the branches below fill or replace it.
            EditingRecipe = new Recipe();
            var saved = parameters.RecipeId != null ? RecipeCollection.Instance.GetById(parameters.RecipeId) : null;
            if (saved != null)
            {
                // Copies into the page's own Recipe rather than editing the stored instance.
                EditingRecipe.CopyFrom(saved);
                EditingRecipe.Photo = saved.PhotoDb;
                if (parameters.IsDuplicate)
                {
                    // With Id cleared, Save's GetById lookup misses, so the copy goes through the
                    // limit check like any new recipe.
                    EditingRecipe.Id = null;
                    EditingRecipe.ShareId = null;
                }
            }
            else if (parameters.Recipe != null)
            {
                // The recipe carried in the parameters becomes the working copy as it is.
                EditingRecipe = parameters.Recipe;
            }

            // Only a stored recipe being edited shows its own title. Duplicates, imports and new
            // recipes show the new-recipe caption.
            SupportActionBar.Title = saved != null && !parameters.IsDuplicate ? EditingRecipe.Title : AppResources.App_New_recipe;

            SetLabel(Resource.Id.txtTitleLabel, AppResources.Recipe_Title);
            SetLabel(Resource.Id.txtServingSizeLabel, AppResources.Recipe_Serving_size);
            SetLabel(Resource.Id.txtPreparationTimeLabel, AppResources.Recipe_Preparation_time);
            SetLabel(Resource.Id.txtCookingTimeLabel, AppResources.Recipe_Cooking_time);
            SetLabel(Resource.Id.txtIngredientsLabel, AppResources.Recipe_Ingredients);
            SetLabel(Resource.Id.txtDirectionsLabel, AppResources.Recipe_Directions);
            SetLabel(Resource.Id.txtNotesLabel, AppResources.Recipe_Notes);
            SetLabel(Resource.Id.txtSourceLabel, AppResources.Recipe_Source);
            SetLabel(Resource.Id.txtCoursesLabel, AppResources.Recipe_Courses);
            SetLabel(Resource.Id.txtCategoriesLabel, AppResources.Recipe_Categories);
            SetLabel(Resource.Id.txtCollectionsLabel, AppResources.Recipe_Collections);

            FindViewById<EditText>(Resource.Id.txtTitle).Text = EditingRecipe.Title;
            FindViewById<EditText>(Resource.Id.txtServingSize).Text = EditingRecipe.ServingSize;
            // A recipe without a time shows an empty box rather than 0. Save turns an empty or
            // non-numeric box back into 0.
            FindViewById<EditText>(Resource.Id.txtPreparationTime).Text = EditingRecipe.HasPreparationTime ? EditingRecipe.PreparationTime.ToString() : null;
            FindViewById<EditText>(Resource.Id.txtCookingTime).Text = EditingRecipe.HasCookingTime ? EditingRecipe.CookingTime.ToString() : null;
            FindViewById<EditText>(Resource.Id.txtIngredients).Text = EditingRecipe.Ingredients;
            FindViewById<EditText>(Resource.Id.txtDirections).Text = EditingRecipe.Directions;
            FindViewById<EditText>(Resource.Id.txtNotes).Text = EditingRecipe.Notes;
            FindViewById<EditText>(Resource.Id.txtSource).Text = EditingRecipe.Source;

            if (parameters.IsAddFromText)
            {
                // Not awaited, so the message shows while the page finishes setting up.
                _ = RecipeAddFromTextBase.ShowFoundRecipeFirstRunMessageIfRequired(this, EditingRecipe);
            }

            // Each dialog starts from the recipe's current list and reports back by its tag
            // through SelectItemDialogDismissed.
            FindViewById<TextView>(Resource.Id.txtCourses).Click += (s, e) => SelectCourseDialog.ShowForEdit(this, EditingRecipe.Courses);
            FindViewById<TextView>(Resource.Id.txtCategories).Click += (s, e) => SelectCategoryDialog.ShowForEdit(this, EditingRecipe.Categories);
            FindViewById<TextView>(Resource.Id.txtCollections).Click += (s, e) => SelectCollectionDialog.ShowForEdit(this, EditingRecipe.Collections);
            // Fills the three list boxes from the recipe's joined list texts.
            ShowLists();

            // Opens at the part of the recipe the user was viewing.
            switch (parameters.RecipeViewTabId)
            {
                case RecipeViewTabId.Ingredients:
                    FindViewById<EditText>(Resource.Id.txtIngredients).RequestFocus();
                    break;
                case RecipeViewTabId.Directions:
                    FindViewById<EditText>(Resource.Id.txtDirections).RequestFocus();
                    break;
                case RecipeViewTabId.Notes:
                    FindViewById<EditText>(Resource.Id.txtNotes).RequestFocus();
                    break;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.recipe_edit_page, menu);
            // The menu title is set in code from the localized resources.
            menu.FindItem(Resource.Id.menuItem_save).SetTitle(AppResources.App_Save);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menuItem_save)
            {
                // Save is started without being awaited and returns true at once. Save itself
                // finishes the page, or leaves it open on a missing title or a refused limit
                // check.
                _ = Save();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// An unknown tag leaves the recipe unchanged but still refreshes the list boxes.
        /// </summary>
        public void SelectItemDialogDismissed(string dialogTag, List<string> selectedItems)
        {
            switch (dialogTag)
            {
                case SelectCourseDialog.DialogTagConst:
                    // The dialog's selection replaces the whole list rather than being merged into
                    // it.
                    EditingRecipe.Courses = selectedItems;
                    break;
                case SelectCategoryDialog.DialogTagConst:
                    EditingRecipe.Categories = selectedItems;
                    break;
                case SelectCollectionDialog.DialogTagConst:
                    EditingRecipe.Collections = selectedItems;
                    break;
            }

            ShowLists();
        }

        /// <summary>
        /// Writes the fields to the recipe and saves it; a recipe needs a title, and a recipe not
        /// stored yet (new, duplicated, imported, scanned or from text) room within the free
        /// version's limit, else the page stays open with the upgrade offer.
        /// </summary>
        public async Task Save()
        {
            // A blank or whitespace-only title stops here with a toast, before anything is written
            // to EditingRecipe.
            var title = FindViewById<EditText>(Resource.Id.txtTitle).Text;
            if (string.IsNullOrWhiteSpace(title))
            {
                ToastHelper.ShowToast(this, AppResources.RecipeEdit_Enter_a_name_for_the_recipe);
                return;
            }

            // Stored trimmed: " Soup " becomes "Soup".
            EditingRecipe.Title = title.Trim();
            EditingRecipe.ServingSize = FindViewById<EditText>(Resource.Id.txtServingSize).Text;
            // A box that fails int parsing stores 0. For example, "45" gives 45, while "" or "1h"
            // gives 0.
            EditingRecipe.PreparationTime = int.TryParse(FindViewById<EditText>(Resource.Id.txtPreparationTime).Text, out int preparationTime) ? preparationTime : 0;
            EditingRecipe.CookingTime = int.TryParse(FindViewById<EditText>(Resource.Id.txtCookingTime).Text, out int cookingTime) ? cookingTime : 0;
            EditingRecipe.Ingredients = FindViewById<EditText>(Resource.Id.txtIngredients).Text;
            EditingRecipe.Directions = FindViewById<EditText>(Resource.Id.txtDirections).Text;
            EditingRecipe.Notes = FindViewById<EditText>(Resource.Id.txtNotes).Text;
            EditingRecipe.Source = FindViewById<EditText>(Resource.Id.txtSource).Text;

            // A recipe whose Id is found in the collection is an edit and skips the limit;
            // otherwise CanImportFile decides. When it refuses, the page stays open and the fields
            // already written to EditingRecipe stay there.
            if (RecipeCollection.Instance.GetById(EditingRecipe.Id) == null && !await LicensingCore.CanImportFile(1, this))
            {
                return;
            }

            // Finish waits for the write, so the page that resumes and reloads can find the saved
            // recipe.
            await EditingRecipe.AddUpdateRecipe();
            Finish();
        }

        private void SetLabel(int id, string text)
        {
            FindViewById<TextView>(id).Text = text;
        }

        private void ShowLists()
        {
            // The joined texts come from the recipe's lists, so this must run again after every
            // list change.
            FindViewById<TextView>(Resource.Id.txtCourses).Text = EditingRecipe.CoursesList;
            FindViewById<TextView>(Resource.Id.txtCategories).Text = EditingRecipe.CategoriesList;
            FindViewById<TextView>(Resource.Id.txtCollections).Text = EditingRecipe.CollectionsList;
        }
    }
}
