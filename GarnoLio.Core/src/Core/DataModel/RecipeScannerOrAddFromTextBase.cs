/*
 * Holds the shared state and rules that PageRecipeScanner and PageAddFromText use while filling a
 * Recipe from scanned or entered text. The bindable flags record which recipe parts have been
 * captured. UpdateRecipeFromScannedRecipe and SetScannedProperty copy text into the recipe and
 * update those flags in the same step. The CancellationTokenSource doubles as the "scan in
 * progress" marker: IsScanning reads it and CancelScan clears it. Static helpers give each
 * extractable part its length limit, line-break rule and display label, and subclasses supply how
 * progress is shown.
 */
using System.Threading;
using System.Threading.Tasks;

using GarnoLio.Core.Common;
using GarnoLio.Core.Interface.DataModel;

using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Base class for PageRecipeScanner and PageAddFromText.
    /// </summary>
    public abstract class RecipeScannerOrAddFromTextBase : BindableBase
    {
        #region Fields

        /// <summary>
        /// Per-part capture flags, each changed only through its property below so the change goes
        /// through SetProperty.
        /// </summary>
        private bool isTitleSet;
        private bool isServingSizeSet;
        private bool isPreparationTimeSet;
        private bool isCookingTimeSet;
        private bool isIngredientsSet;
        private bool isDirectionsSet;
        private bool isNotesSet;
        private bool isPhotosSet;

        /// <summary>
        /// Non-null exactly while a scan is running; IsScanning and CancelScan both depend on this.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        #endregion

        #region Methods

        /// <summary>
        /// The object it returns is the one the caller later passes to HideProgressIndicator.
        /// </summary>
        public abstract Task<object> ShowProgressIndicator(object sender, string message);
        public abstract void HideProgressIndicator(object sender, object progressIndcator);

        #endregion

        #region Data Bindings

        public CancellationTokenSource CancellationTokenSource
        {
            get { return this.cancellationTokenSource; }
            set { SetProperty(ref this.cancellationTokenSource, value); }
        }

        public bool IsTitleSet
        {
            get { return this.isTitleSet; }
            set { SetProperty(ref this.isTitleSet, value); }
        }

        public bool IsServingSizeSet
        {
            get { return this.isServingSizeSet; }
            set { SetProperty(ref this.isServingSizeSet, value); }
        }

        public bool IsPreparationTimeSet
        {
            get { return this.isPreparationTimeSet; }
            set { SetProperty(ref this.isPreparationTimeSet, value); }
        }

        public bool IsCookingTimeSet
        {
            get { return this.isCookingTimeSet; }
            set { SetProperty(ref this.isCookingTimeSet, value); }
        }

        public bool IsIngredientsSet
        {
            get { return this.isIngredientsSet; }
            set { SetProperty(ref this.isIngredientsSet, value); }
        }

        public bool IsDirectionsSet
        {
            get { return this.isDirectionsSet; }
            set { SetProperty(ref this.isDirectionsSet, value); }
        }

        public bool IsNotesSet
        {
            get { return this.isNotesSet; }
            set { SetProperty(ref this.isNotesSet, value); }
        }

        public bool IsPhotosSet
        {
            get { return this.isPhotosSet; }
            set { SetProperty(ref this.isPhotosSet, value); }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// True when the recipe being edited already has a title or any of serving size,
        /// preparation time, cooking time, ingredients or directions. Notes and photos are not
        /// checked, so a recipe holding only notes gives false.
        /// </summary>
        public bool HasExistingRecipe(Recipe editingRecipe)
        {
            return
                !string.IsNullOrEmpty(editingRecipe.Title) ||
                editingRecipe.HasServingSize ||
                editingRecipe.HasPreparationTime ||
                editingRecipe.HasCookingTime ||
                editingRecipe.HasIngredients ||
                editingRecipe.HasDirections;
        }

        /// <summary>
        /// Returns true only when at least one part is filled in both recipes, meaning a scan would
        /// collide with existing content. For example, if the scan has a title and ingredients but
        /// the edited recipe has only directions, every pair has an empty side and the result is
        /// false.
        /// </summary>
        public bool ShouldShowRecipeOverwriteAppendDialog(Recipe scannedRecipe, Recipe editingRecipe)
        {
            return !(
                // Exit early based on recipe details.
                (string.IsNullOrEmpty(scannedRecipe.Title) || string.IsNullOrEmpty(editingRecipe.Title)) &&
                (!scannedRecipe.HasServingSize || !editingRecipe.HasServingSize) &&
                (!scannedRecipe.HasPreparationTime || !editingRecipe.HasPreparationTime) &&
                (!scannedRecipe.HasCookingTime || !editingRecipe.HasCookingTime) &&
                (!scannedRecipe.HasIngredients || !editingRecipe.HasIngredients) &&
                (!scannedRecipe.HasDirections || !editingRecipe.HasDirections));
        }

        /// <summary>
        /// Title, ingredients and directions are treated as the primary parts. This is true if any
        /// one of them is present, while the next method needs all three.
        /// </summary>
        public static bool HasAnyRecipePrimaryPropertiesSet(Recipe recipe)
        {
            return recipe.HasTitle || recipe.HasIngredients || recipe.HasDirections;
        }

        public static bool HasAllRecipePrimaryPropertiesSet(Recipe recipe)
        {
            return recipe.HasTitle && recipe.HasIngredients && recipe.HasDirections;
        }

        /// <summary>
        /// Notes are not considered here, so a recipe with only notes counts as empty.
        /// </summary>
        public static bool HasAnyRecipePropertiesSet(Recipe recipe)
        {
            return
                recipe.HasTitle ||
                recipe.HasIngredients ||
                recipe.HasDirections ||
                recipe.HasServingSize ||
                recipe.HasPreparationTime ||
                recipe.HasCookingTime;
        }

        /// <summary>
        /// Has no backing field and simply follows CancellationTokenSource.
        /// </summary>
        public bool IsScanning
        {
            get { return this.CancellationTokenSource != null; }
        }

        /// <summary>
        /// Cancel is called before the field is cleared so that work holding the token sees the
        /// cancellation. Clearing it makes IsScanning false, so a second call does nothing.
        /// </summary>
        public void CancelScan()
        {
            if (this.CancellationTokenSource != null)
            {
                this.CancellationTokenSource.Cancel();
                this.CancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Copies six parts and then sets each flag from the recipe's Has value. A part left empty
        /// by the scan can therefore turn its flag false. Notes and photos, and their flags, are
        /// left unchanged.
        /// </summary>
        public void UpdateRecipeFromScannedRecipe(Recipe recipe, Recipe scannedRecipe)
        {
            recipe.Title = scannedRecipe.Title;
            recipe.ServingSize = scannedRecipe.ServingSize;
            recipe.PreparationTime = scannedRecipe.PreparationTime;
            recipe.CookingTime = scannedRecipe.CookingTime;
            recipe.Ingredients = scannedRecipe.Ingredients;
            recipe.Directions = scannedRecipe.Directions;

            this.IsTitleSet = recipe.HasTitle;
            this.IsServingSizeSet = recipe.HasServingSize;
            this.IsPreparationTimeSet = recipe.HasPreparationTime;
            this.IsCookingTimeSet = recipe.HasCookingTime;
            this.IsIngredientsSet = recipe.HasIngredients;
            this.IsDirectionsSet = recipe.HasDirections;
        }

        /// <summary>
        /// Puts the accepted text of a part (scanned or selected) in the recipe and marks the part scanned.
        /// </summary>
        public void SetScannedProperty(Recipe recipe, ExtractProperty extractProperty, string text)
        {
            // Only five parts are handled. PreparationTime, CookingTime, Course, Category, Source
            // and Photo fall through and change nothing. The flag becomes true even when the text
            // is empty.
            switch (extractProperty)
            {
                case ExtractProperty.Title: recipe.Title = text; IsTitleSet = true; break;
                case ExtractProperty.ServingSize: recipe.ServingSize = text; IsServingSizeSet = true; break;
                case ExtractProperty.Ingredients: recipe.Ingredients = text; IsIngredientsSet = true; break;
                case ExtractProperty.Directions: recipe.Directions = text; IsDirectionsSet = true; break;
                case ExtractProperty.Notes: recipe.Notes = text; IsNotesSet = true; break;
            }
        }

        /// <summary>
        /// Single-line parts are capped at 100 characters and long-form parts at 20000. Any other
        /// part returns int.MaxValue, which means it has no limit.
        /// </summary>
        public static int GetMaximumLengthForExtractProperty(ExtractProperty extractProperty)
        {
            switch (extractProperty)
            {
                case ExtractProperty.Title: return 100;
                case ExtractProperty.ServingSize: return 100;
                case ExtractProperty.Ingredients: return 20000;
                case ExtractProperty.Directions: return 20000;
                case ExtractProperty.Notes: return 20000;
                default: return int.MaxValue;
            }
        }

        /// <summary>
        /// Only Title and ServingSize must stay on one line; every other part, including unlisted
        /// ones, allows line breaks.
        /// </summary>
        public static bool AllowLineBreaksForExtractProperty(ExtractProperty extractProperty)
        {
            switch (extractProperty)
            {
                case ExtractProperty.Title: return false;
                case ExtractProperty.ServingSize: return false;
                default: return true;
            }
        }

        /// <summary>
        /// Any value not listed gets an empty label rather than an exception.
        /// </summary>
        public static string GetLabelForExtractProperty(ExtractProperty extractProperty)
        {
            switch (extractProperty)
            {
                case ExtractProperty.Title: return AppResources.Recipe_Title;
                case ExtractProperty.Course: return AppResources.Recipe_Course;
                case ExtractProperty.Category: return AppResources.Recipe_Category;
                case ExtractProperty.Source: return AppResources.Recipe_Source;
                case ExtractProperty.ServingSize: return AppResources.Recipe_Serving_size;
                case ExtractProperty.PreparationTime: return AppResources.Recipe_Preparation_time;
                case ExtractProperty.CookingTime: return AppResources.Recipe_Cooking_time;
                case ExtractProperty.Ingredients: return AppResources.Recipe_Ingredients;
                case ExtractProperty.Directions: return AppResources.Recipe_Directions;
                case ExtractProperty.Notes: return AppResources.Recipe_Notes;
                case ExtractProperty.Photo: return AppResources.Recipe_Photo;
                default: return string.Empty;
            }
        }

        #endregion
    }
}
