using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.DataModel;
using Localization.Core;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Makes a recipe from pasted or shared text ("Params"), or the text file of the "TextUri"
    /// extra, through RecipeAddFromText: the text is shown and the recipe looked for in it; a
    /// recipe with title, ingredients and directions opens in the edit page to be saved. Otherwise
    /// the user selects text and adds the selection to a part of the recipe (Add selection to), or
    /// looks for the recipe in the selection (Add recipe), then saves through the edit page.
    /// </summary>
    [Activity(Label = "RecipeEditAddFromTextPage")]
    public class RecipeEditAddFromTextPage : BasePage
    {
        private const string EditingRecipeKey = "RecipeEditAddFromTextPageEditingRecipe";

        private readonly RecipeAddFromText addFromText = new RecipeAddFromText();
        private Recipe editingRecipe = new Recipe();
        private EditText txtText;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.RecipeEditAddFromTextPage);
            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = AppResources.Recipe_Add_recipe_from_text;

            txtText = FindViewById<EditText>(Resource.Id.txtScannedText);
            txtText.TextChanged += (s, e) => addFromText.Text = txtText.Text;

            if (bundle != null)
            {
                addFromText.RestoreInstanceState(bundle);
                editingRecipe = ParameterSerializer.Deserialize<Recipe>(bundle.GetString(EditingRecipeKey)) ?? new Recipe();
                txtText.Text = addFromText.Text;
                return;
            }

            var text = Intent.GetStringExtra("Params");
            var textUri = Intent.GetParcelableExtra("TextUri") as Android.Net.Uri;
            if (string.IsNullOrEmpty(text) && textUri != null)
            {
                using (var reader = new StreamReader(ContentResolver.OpenInputStream(textUri)))
                {
                    text = reader.ReadToEnd();
                }
            }

            txtText.Text = text;
            _ = FindRecipe(text ?? string.Empty);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            addFromText.OnSaveInstanceState(outState);
            outState.PutString(EditingRecipeKey, ParameterSerializer.Serialize(editingRecipe));
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.recipe_text_page, menu);
            menu.FindItem(Resource.Id.menuItem_add).SetTitle(AppResources.RecipeAddFromText_Add_recipe);
            menu.FindItem(Resource.Id.menuItem_select).SetTitle(AppResources.RecipeAddFromText_Add_selection_to);
            menu.FindItem(Resource.Id.menuItem_save).SetTitle(AppResources.App_Save);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuItem_add:
                    _ = FindRecipeInSelection();
                    return true;
                case Resource.Id.menuItem_select:
                    ShowParts();
                    return true;
                case Resource.Id.menuItem_save:
                    Save();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Looks for a recipe in the text: all primary parts found, it opens in the edit page; some
        /// found, they are kept and the user adds the others from the text.
        /// </summary>
        private async Task FindRecipe(string text)
        {
            if (!await addFromText.CheckIfTextTooLarge(this, text))
            {
                return;
            }

            var (scannedRecipe, combinedRecipe) = await addFromText.ScanAndGetRecipe(this, text, editingRecipe);
            if (scannedRecipe == null || !RecipeScannerOrAddFromTextBase.HasAnyRecipePrimaryPropertiesSet(scannedRecipe))
            {
                return;
            }

            addFromText.UpdateRecipeFromScannedRecipe(editingRecipe, combinedRecipe);
            editingRecipe.Notes = combinedRecipe.Notes;
            addFromText.IsNotesSet = !string.IsNullOrWhiteSpace(editingRecipe.Notes);
            if (RecipeScannerOrAddFromTextBase.HasAllRecipePrimaryPropertiesSet(editingRecipe))
            {
                // The edit page shows the found recipe's first-run message, which would close with
                // this page.
                RecipeEditPage.AddRecipe(this, editingRecipe, true);
                Finish();
                return;
            }

            await RecipeAddFromTextBase.ShowFoundPartialRecipeMessage(this, editingRecipe);
            await addFromText.ShowFirstRunSetPropertyMessageIfRequired(this, editingRecipe);
        }

        private async Task FindRecipeInSelection()
        {
            var selectedText = SelectedText();
            if (await addFromText.CheckIfSelectionChanged(this, selectedText, null))
            {
                await FindRecipe(selectedText);
            }
        }

        /// <summary>
        /// The parts the selection can be added to, those already set checked.
        /// </summary>
        private void ShowParts()
        {
            var menu = new Android.Support.V7.Widget.PopupMenu(this, FindViewById(Resource.Id.menuItem_select));
            menu.Inflate(Resource.Menu.recipe_text_parts);
            foreach (var (id, extractProperty, isSet) in Parts())
            {
                menu.Menu.FindItem(id).SetTitle(RecipeScannerOrAddFromTextBase.GetLabelForExtractProperty(extractProperty)).SetChecked(isSet);
            }
            menu.MenuItemClick += async (s, e) => await AddSelectionTo(Parts().First(p => p.Item1 == e.Item.ItemId).Item2);
            menu.Show();
        }

        private (int, ExtractProperty, bool)[] Parts()
        {
            return new[]
            {
                (Resource.Id.txtTitle, ExtractProperty.Title, addFromText.IsTitleSet),
                (Resource.Id.txtServingSize, ExtractProperty.ServingSize, addFromText.IsServingSizeSet),
                (Resource.Id.txtIngredients, ExtractProperty.Ingredients, addFromText.IsIngredientsSet),
                (Resource.Id.txtDirections, ExtractProperty.Directions, addFromText.IsDirectionsSet),
                (Resource.Id.txtNotes, ExtractProperty.Notes, addFromText.IsNotesSet),
            };
        }

        /// <summary>
        /// The service cleans the selected text as the part, which then replaces that part.
        /// </summary>
        private async Task AddSelectionTo(ExtractProperty extractProperty)
        {
            var selectedText = SelectedText();
            if (!await addFromText.CheckIfSelectionChanged(this, selectedText, extractProperty))
            {
                return;
            }

            var text = await addFromText.ScanAndGetSelectedText(this, selectedText, extractProperty);
            if (text == null)
            {
                return;
            }

            addFromText.SetScannedProperty(editingRecipe, extractProperty, text);
            await addFromText.ShowFirstRunSetPropertyMessageIfRequired(this, editingRecipe);
        }

        private string SelectedText()
        {
            int start = Math.Min(txtText.SelectionStart, txtText.SelectionEnd);
            int end = Math.Min(Math.Max(txtText.SelectionStart, txtText.SelectionEnd), txtText.Text.Length);
            return start < end ? txtText.Text.Substring(start, end - start) : string.Empty;
        }

        /// <summary>
        /// The recipe goes to the edit page, where it is saved.
        /// </summary>
        private void Save()
        {
            RecipeEditPage.AddRecipe(this, editingRecipe);
            Finish();
        }
    }
}
