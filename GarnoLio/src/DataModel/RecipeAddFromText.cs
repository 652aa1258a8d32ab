/*
 * Android side of RecipeAddFromTextBase: keeps its text and the five section flags across Activity
 * recreation through a Bundle, and shows a blocking progress popup. Save and restore use the same
 * keys, which are the class name followed by the member name, so a key changed in one method must
 * change in the other. ShowProgressIndicator returns the popup, which must be handed back to
 * HideProgressIndicator with the same Activity.
 */
using GarnoLio.Common;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using Android.Net;
using Android.Content;
using Android.Webkit;
using Android.Widget;
using Android.Database;
using Android.Provider;
using Android.OS;

namespace GarnoLio.DataModel
{
    public class RecipeAddFromText : RecipeAddFromTextBase
    {
        public void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString(nameof(RecipeAddFromText) + "Text", Text);
            outState.PutBoolean(nameof(RecipeAddFromText) + "IsTitleSet", IsTitleSet);
            outState.PutBoolean(nameof(RecipeAddFromText) + "IsServingSizeSet", IsServingSizeSet);
            outState.PutBoolean(nameof(RecipeAddFromText) + "IsIngredientsSet", IsIngredientsSet);
            outState.PutBoolean(nameof(RecipeAddFromText) + "IsDirectionsSet", IsDirectionsSet);
            outState.PutBoolean(nameof(RecipeAddFromText) + "IsNotesSet", IsNotesSet);
        }

        /// <summary>
        /// Bundle.GetBoolean yields false for a missing key, so a bundle saved without these keys
        /// leaves every flag false.
        /// </summary>
        public void RestoreInstanceState(Bundle savedInstanceState)
        {
            Text = savedInstanceState.GetString(nameof(RecipeAddFromText) + "Text");
            IsTitleSet = savedInstanceState.GetBoolean(nameof(RecipeAddFromText) + "IsTitleSet");
            IsServingSizeSet = savedInstanceState.GetBoolean(nameof(RecipeAddFromText) + "IsServingSizeSet");
            IsIngredientsSet = savedInstanceState.GetBoolean(nameof(RecipeAddFromText) + "IsIngredientsSet");
            IsDirectionsSet = savedInstanceState.GetBoolean(nameof(RecipeAddFromText) + "IsDirectionsSet");
            IsNotesSet = savedInstanceState.GetBoolean(nameof(RecipeAddFromText) + "IsNotesSet");
        }
        
        /// <summary>
        /// The sender must be an Activity. Setting NotTouchable on its window blocks touches while
        /// the popup is shown; HideProgressIndicator clears the flag again.
        /// </summary>
        public override async Task<object> ShowProgressIndicator(object sender, string message)
        {
            ((Activity)sender).Window.SetFlags(Android.Views.WindowManagerFlags.NotTouchable, Android.Views.WindowManagerFlags.NotTouchable);

            var windowPopup = PopupHelper.ShowProgressPopup((Activity)sender, message);

            // Yielding lets the popup be drawn before the caller continues with its work.
            await Task.Yield();

            return windowPopup;
        }

        /// <summary>
        /// The progress indicator must be the PopupWindow returned by ShowProgressIndicator, or the
        /// cast throws.
        /// </summary>
        public override void HideProgressIndicator(object sender, object progressIndcator)
        {
            ((Activity)sender).Window.ClearFlags(Android.Views.WindowManagerFlags.NotTouchable);

            ((PopupWindow)progressIndcator).Dismiss();
        }
    }
}
