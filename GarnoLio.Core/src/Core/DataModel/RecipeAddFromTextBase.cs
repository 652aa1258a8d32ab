/*
 * Adds a recipe, or one part of a recipe, from plain text by sending the text to a remote scan
 * service, and guides the user with message boxes whose wording depends on whether the app runs on
 * a desktop or a mobile platform. Callers first check the input with CheckIfTextTooLarge and
 * CheckIfSelectionChanged. They then call ScanAndGetRecipe or ScanAndGetSelectedText, which check
 * connectivity, show a progress indicator and create the shared CancellationTokenSource before
 * calling the private request builders that read its token. First-run hints stay on until their
 * AppSettings flags are set by the matching Set methods.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Localization.Core;
using GarnoLio.Core.Common;
using GarnoLio.Core.Interface;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.Sync;

namespace GarnoLio.Core.DataModel;

public abstract class RecipeAddFromTextBase : RecipeScannerOrAddFromTextBase
{
    /// <summary>
    /// Measured in characters (string Length) by CheckIfTextTooLarge, so text of 20000 characters
    /// passes and 20001 is rejected.
    /// </summary>
    public const int TextMaximumLengthForAddRecipe = 20000;

    private string text;

    public string Text {
        get { return text; }
        // HasText is computed from Text and has no field of its own, so its change must be raised
        // here by hand or bindings to it would keep a stale value.
        set { SetProperty(ref text, value); OnPropertyChanged(nameof(HasText)); }
    }

    /// <summary>
    /// Null and empty both count as no text; whitespace-only text counts as text.
    /// </summary>
    public bool HasText => !string.IsNullOrEmpty(Text);
    /// <summary>
    /// Each of these three properties is the inverse of its stored flag, so it stays true until the
    /// matching Set method stores true.
    /// </summary>
    public bool ShouldShowSetPropertyFirstRunMessage => !AppSettings.HasBeenShownAddFromTextSetPropertyFirstRunMessage;
    /// <summary>
    /// Static so that the static ShowFoundRecipeFirstRunMessageIfRequired can read it without an
    /// instance.
    /// </summary>
    public static bool ShouldShowFoundRecipeFirstRunMessage => !AppSettings.HasBeenShownAddFromTextRecipeFoundFirstRunMessage;
    public bool ShouldShowReturnFromScanPreviewFirstRunMessage => !AppSettings.HasBeenShownAddFromTextReturnFromScanPreviewFirstRunMessage;

    public void SetHasBeenShownSetPropertyFirstRunMessage()
    {
        AppSettings.HasBeenShownAddFromTextSetPropertyFirstRunMessage = true;
    }

    public static void SetHasBeenShownRecipeFoundFirstRunMessage()
    {
        AppSettings.HasBeenShownAddFromTextRecipeFoundFirstRunMessage = true;
    }

    public void SetHasBeenShownReturnFromScanPreviewFirstRunMessage()
    {
        AppSettings.HasBeenShownAddFromTextReturnFromScanPreviewFirstRunMessage = true;
    }

    /// <summary>
    /// Mobile wording takes five format arguments, including the Add selection to label, while
    /// desktop wording takes four and omits it. The argument order must match the placeholders in
    /// each resource string. Lowercased labels are for use mid-sentence, and the unchanged ones are
    /// for quoting the label itself.
    /// </summary>
    public string RecipeNotFoundMessage {
        get {
            if (!AppOperatingSystem.IsDesktop) {
                return string.Format(AppResources.RecipeAddFromText_RecipeNotFound_Android_iOS,
                    AppResources.Recipe_Title.ToLower(), AppResources.RecipeAddFromText_Add_selection_to,
                    AppResources.Recipe_Title, AppResources.Recipe_Ingredients.ToLower(),
                    AppResources.Recipe_Directions.ToLower());
            }
            return string.Format(AppResources.RecipeAddFromText_RecipeNotFound_Windows_macOS,
                AppResources.Recipe_Title.ToLower(), AppResources.Recipe_Title,
                AppResources.Recipe_Ingredients.ToLower(), AppResources.Recipe_Directions.ToLower());
        }
    }

    /// <summary>
    /// Static for the same reason as ShouldShowFoundRecipeFirstRunMessage; the mobile text also
    /// names the Edit label, and the desktop text names only Save.
    /// </summary>
    public static string RecipeFoundFirstRunMessage {
        get {
            if (!AppOperatingSystem.IsDesktop) {
                return string.Format(AppResources.RecipeAddFromText_RecipeFound_Android_iOS, AppResources.App_Save,
                    AppResources.App_Edit);
            }
            return string.Format(AppResources.RecipeAddFromText_RecipeFound_Windows_macOS, AppResources.App_Save);
        }
    }

    public string ReturnFromScanPreviewFirstRunMessage =>
        string.Format(AppResources.RecipeAddFromText_Return_From_Scan_Preview_Message,
            AppResources.RecipeAddFromText_Add_selection_to);

    public static string RecipePartiallyFoundMessage_Android_iOS =>
        string.Format(AppResources.RecipeAddFromText_Recipe_partially_found_message_Android_iOS,
            AppResources.App_Edit);

    /// <summary>
    /// The property label is passed twice, first lowercased with the current culture and then
    /// unchanged, so an Ingredients label yields both ingredients and Ingredients in the text.
    /// </summary>
    public static string RecipePartiallyFoundMessage_Windows_macOS(string recipeProperty)
    {
        return string.Format(AppResources.RecipeAddFromText_Recipe_partially_found_message_Windows_macOS,
            recipeProperty.ToLower(), recipeProperty);
    }

    /// <summary>
    /// Same split as RecipeNotFoundMessage: the mobile text adds the Add selection to label between
    /// the lowercased and the plain Title label.
    /// </summary>
    public string ScanTitleFirstRunMessage {
        get {
            if (!AppOperatingSystem.IsDesktop) {
                return string.Format(AppResources.RecipeAddFromText_FirstRunMessage_Title_Android_iOS,
                    AppResources.Recipe_Title.ToLower(), AppResources.RecipeAddFromText_Add_selection_to,
                    AppResources.Recipe_Title);
            }
            return string.Format(AppResources.RecipeAddFromText_FirstRunMessage_Title_Windows_macOS,
                AppResources.Recipe_Title.ToLower(), AppResources.Recipe_Title);
        }
    }

    /// <summary>
    /// Mirrors ScanTitleFirstRunMessage with the Ingredients label.
    /// </summary>
    public string ScanIngredientsFirstRunMessage {
        get {
            if (!AppOperatingSystem.IsDesktop) {
                return string.Format(AppResources.RecipeAddFromText_FirstRunMessage_Ingredients_Android_iOS,
                    AppResources.Recipe_Ingredients.ToLower(), AppResources.RecipeAddFromText_Add_selection_to,
                    AppResources.Recipe_Ingredients);
            }
            return string.Format(AppResources.RecipeAddFromText_FirstRunMessage_Ingredients_Windows_macOS,
                AppResources.Recipe_Ingredients.ToLower(), AppResources.Recipe_Ingredients);
        }
    }

    /// <summary>
    /// Mirrors ScanTitleFirstRunMessage with the Directions label.
    /// </summary>
    public string ScanDirectionsFirstRunMessage {
        get {
            if (!AppOperatingSystem.IsDesktop) {
                return string.Format(AppResources.RecipeAddFromText_FirstRunMessage_Directions_Android_iOS,
                    AppResources.Recipe_Directions.ToLower(), AppResources.RecipeAddFromText_Add_selection_to,
                    AppResources.Recipe_Directions);
            }
            return string.Format(AppResources.RecipeAddFromText_FirstRunMessage_Directions_Windows_macOS,
                AppResources.Recipe_Directions.ToLower(), AppResources.Recipe_Directions);
        }
    }

    public string ScanOtherPartsFirstRunMessage =>
        string.Format(AppResources.RecipeAddFromText_FirstRunMessage_Now_add_any_other_parts, AppResources.App_Save);

    /// <summary>
    /// Chooses a title naming what is missing and a missingPart naming the first empty field in
    /// order Title, Ingredients, Directions. For example, Title set with both others empty gives a
    /// no ingredients or directions title and missingPart Ingredients. The final else covers a
    /// missing title with ingredients and directions present, plus any combination not listed
    /// before it.
    /// </summary>
    public static async Task ShowFoundPartialRecipeMessage(object sender, Recipe recipe)
    {
        string message, title, missingPart;
        if (!string.IsNullOrEmpty(recipe.Title) && string.IsNullOrEmpty(recipe.Ingredients) &&
            string.IsNullOrEmpty(recipe.Directions)) {
            title = string.Format(AppResources.RecipeScan_No_RECIPE_PROPERTY_or_RECIPE_PROPERTY_found,
                AppResources.Recipe_Ingredients.ToLower(), AppResources.Recipe_Directions.ToLower());
            missingPart = AppResources.Recipe_Ingredients;
        } else if (string.IsNullOrEmpty(recipe.Title) && !string.IsNullOrEmpty(recipe.Ingredients) &&
                   string.IsNullOrEmpty(recipe.Directions)) {
            title = string.Format(AppResources.RecipeScan_No_RECIPE_PROPERTY_or_RECIPE_PROPERTY_found,
                AppResources.Recipe_Title.ToLower(), AppResources.Recipe_Directions.ToLower());
            missingPart = AppResources.Recipe_Title;
        } else if (string.IsNullOrEmpty(recipe.Title) && string.IsNullOrEmpty(recipe.Ingredients) &&
                   !string.IsNullOrEmpty(recipe.Directions)) {
            title = string.Format(AppResources.RecipeScan_No_RECIPE_PROPERTY_or_RECIPE_PROPERTY_found,
                AppResources.Recipe_Title.ToLower(), AppResources.Recipe_Ingredients.ToLower());
            missingPart = AppResources.Recipe_Title;
        } else if (!string.IsNullOrEmpty(recipe.Title) && !string.IsNullOrEmpty(recipe.Ingredients) &&
                   string.IsNullOrEmpty(recipe.Directions)) {
            title = string.Format(AppResources.RecipeScan_No_RECIPE_PROPERTY_found,
                AppResources.Recipe_Directions.ToLower());
            missingPart = AppResources.Recipe_Directions;
        } else if (!string.IsNullOrEmpty(recipe.Title) && string.IsNullOrEmpty(recipe.Ingredients) &&
                   !string.IsNullOrEmpty(recipe.Directions)) {
            title = string.Format(AppResources.RecipeScan_No_RECIPE_PROPERTY_found,
                AppResources.Recipe_Ingredients.ToLower());
            missingPart = AppResources.Recipe_Ingredients;
        } else {
            title = string.Format(AppResources.RecipeScan_No_RECIPE_PROPERTY_found,
                AppResources.Recipe_Title.ToLower());
            missingPart = AppResources.Recipe_Title;
        }
        // Only the desktop text uses missingPart; the mobile text points to the Edit action
        // instead.
        if (AppOperatingSystem.IsDesktop) {
            message = RecipePartiallyFoundMessage_Windows_macOS(missingPart);
        } else {
            message = RecipePartiallyFoundMessage_Android_iOS;
        }

        await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, message, title);
    }

    /// <summary>
    /// The flag is stored only after the message box task completes, so if showing the box throws,
    /// the hint is shown again on the next call.
    /// </summary>
    public static async Task ShowFoundRecipeFirstRunMessageIfRequired(object sender, Recipe recipe)
    {
        if (ShouldShowFoundRecipeFirstRunMessage) {
            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, RecipeFoundFirstRunMessage,
                string.Format(AppResources.RecipeScan_Found_recipe_RECIPE_TITLE, recipe.Title));
            SetHasBeenShownRecipeFoundFirstRunMessage();
        }
    }

    /// <summary>
    /// Same pattern as the found-recipe hint, shown with an empty title.
    /// </summary>
    public async Task ShowReturnFromScanPreviewFirstRunMessageIfRequired(object sender)
    {
        if (ShouldShowReturnFromScanPreviewFirstRunMessage) {
            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, ReturnFromScanPreviewFirstRunMessage,
                string.Empty);
            SetHasBeenShownReturnFromScanPreviewFirstRunMessage();
        }
    }

    /// <summary>
    /// Shows the hint for the first empty property in order Title, Ingredients, Directions. For
    /// example, with Title set and Ingredients empty, the ingredients hint is shown. The flag is
    /// set only in the final branch, once all three are filled, so the earlier hints repeat on
    /// every call until the recipe is complete.
    /// </summary>
    public async Task ShowFirstRunSetPropertyMessageIfRequired(object sender, Recipe EditingRecipe)
    {
        if (ShouldShowSetPropertyFirstRunMessage) {
            if (string.IsNullOrEmpty(EditingRecipe.Title)) {
                // Set title
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, ScanTitleFirstRunMessage, string.Empty);
            } else if (string.IsNullOrEmpty(EditingRecipe.Ingredients)) {
                // Set ingredients
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, ScanIngredientsFirstRunMessage, string.Empty);
            } else if (string.IsNullOrEmpty(EditingRecipe.Directions)) {
                // Set directions
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, ScanDirectionsFirstRunMessage, string.Empty);
            } else {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, ScanOtherPartsFirstRunMessage, string.Empty);
                SetHasBeenShownSetPropertyFirstRunMessage();
            }
        }
    }

    /// <summary>
    /// Returns false, after telling the user, when the text is too long, and true when it may be
    /// scanned.
    /// </summary>
    public async Task<bool> CheckIfTextTooLarge (object sender, string text)
    {
        if (text.Length > TextMaximumLengthForAddRecipe) {
            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender,
                AppResources.RecipeAddFromText_Select_a_shorter_section_of_the_text_that_includes_just_the_recipe,
                AppResources.RecipeAddFromText_Text_too_long);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns false, after a message, when nothing is selected. Whitespace-only selections pass
    /// because only null or empty is checked.
    /// </summary>
    public async Task<bool> CheckIfSelectionChanged(object sender, string selectedText,
        ExtractProperty? extractProperty)
    {
        if (string.IsNullOrEmpty(selectedText)) {
            // For the message body, the App_Recipe text and the property label are joined with a
            // space and lowercased; for the box title, only the label is used, also lowercased.
            // With no property given, both use the App_Recipe text alone.
            string select =
            (extractProperty.HasValue
                ? AppResources.App_Recipe + " " + GarnoLio.Core.DataModel.RecipeScannerOrAddFromTextBase
                    .GetLabelForExtractProperty(extractProperty.Value)
                : AppResources.App_Recipe).ToLower();
            string selection = (extractProperty.HasValue
                    ? GarnoLio.Core.DataModel.RecipeScannerOrAddFromTextBase.GetLabelForExtractProperty(extractProperty.Value)
                    : AppResources.App_Recipe)
                .ToLower();
            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender,
                string.Format(AppResources.RecipeAddFromText_Select_a_section_of_the_text_containing_the_RECIPE_PROPERTY, select),
                string.Format(AppResources
                    .RecipeScan_No_RECIPE_PROPERTY_selected, selection));
            return false;
        }
        return true;
    }

    public async Task<(Recipe scannedRecipe, Recipe editingRecipeAndScannedRecipe)> ScanAndGetRecipe(object sender,
        string text, Recipe editingRecipe)
    {
        // Connectivity is checked before any progress UI is shown; this failure returns the same
        // (null, null) as no recipe found.
        if (!ServiceLocator.NetworkUtils.IsInternetConnectionAvailable()) {
            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender,
                AppResources.RecipeAddFromText_An_internet_connection_is_required_to_add_a_recipe_from_text,
                AppResources.RecipeScan_No_internet_connection);
            return (null, null);
        }

        try {
            object progressIndcator = null;
            Recipe scannedRecipe;
            Recipe combinedRecipe;
            try {
                // The delay starts before the request, so the indicator stays up at least one
                // second in total. A 300 ms scan waits about 700 ms more, and a 2 s scan waits no
                // longer.
                var minimumWaitingTimeTask = Task.Delay(TimeSpan.FromSeconds(1));
                progressIndcator =
                    await ShowProgressIndicator(sender, AppResources.RecipeAddFromText_Looking_for_recipe);
                // GetScannedRecipeFromPlainText reads the token from this shared member, so it
                // must be assigned before that call; it is set back to null only when the scan
                // returns normally.
                CancellationTokenSource = new CancellationTokenSource();
                (scannedRecipe, combinedRecipe) = await GetScannedRecipeFromPlainText(text, editingRecipe);
                CancellationTokenSource = null;
                await minimumWaitingTimeTask;
            } finally {
                // Runs on success, cancellation or error; progressIndcator stays null if
                // ShowProgressIndicator itself threw.
                HideProgressIndicator(sender, progressIndcator);
            }

            // The message is shown when the service returned nothing or nothing with a primary
            // property, but the result is still returned unchanged to the caller.
            if (scannedRecipe == null || !HasAnyRecipePrimaryPropertiesSet(scannedRecipe)) {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, RecipeNotFoundMessage,
                    AppResources.RecipeScan_No_recipe_found);
            }

            return (scannedRecipe, combinedRecipe);
        } catch (Exception ex) when (ex is TaskCanceledException ||
                                     ex is WebException && ex.Message == "Socket closed") {
        } catch (Exception) {
            // Catches any other exception and shows a generic error. The filtered clause just
            // before it returns silently for cancellation and for a WebException whose message is
            // exactly Socket closed.
            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender,
                AppResources.RecipeAddFromText_An_error_occured_while_looking_for_a_recipe_Please_try_again_later,
                AppResources.RecipeAddFromText_Add_recipe_from_text_error);
        }

        // Reached after either catch clause.
        return (null, null);
    }

    /// <summary>
    /// Follows the same steps as ScanAndGetRecipe but asks the service only for the text of one
    /// property; it returns null on every failure.
    /// </summary>
    public async Task<string> ScanAndGetSelectedText(object sender, string text, ExtractProperty extractProperty)
    {
        if (!ServiceLocator.NetworkUtils.IsInternetConnectionAvailable()) {
            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender,
                AppResources.RecipeAddFromText_An_internet_connection_is_required_to_add_a_recipe_from_text,
                AppResources.RecipeScan_No_internet_connection);
            return null;
        }

        try {
            string selectedText;
            object progressIndcator = null;
            try {
                // Same one-second minimum display as in ScanAndGetRecipe.
                var minimumWaitingTimeTask = Task.Delay(TimeSpan.FromSeconds(1));
                progressIndcator = await ShowProgressIndicator(sender,
                    string.Format(AppResources.RecipeAddFromText_Adding_RECIPE_PROPERTY,
                        GetLabelForExtractProperty(extractProperty).ToLower()));
                // Must be set before GetScannedTextFromPlainText reads its token.
                CancellationTokenSource = new CancellationTokenSource();
                selectedText = await GetScannedTextFromPlainText(extractProperty, text);
                CancellationTokenSource = null;
                await minimumWaitingTimeTask;
            } finally {
                HideProgressIndicator(sender, progressIndcator);
            }

            // Whitespace-only results are treated as no text, unlike the empty-only check in
            // CheckIfSelectionChanged.
            if (string.IsNullOrWhiteSpace(selectedText)) {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender,
                    AppResources.RecipeAddFromText_No_text_was_found_in_the_selection,
                    AppResources.RecipeScan_No_text_found);
                return null;
            }

            // Cut to the per-property limit from GetMaximumLengthForExtractProperty so the value
            // fits the field it will fill.
            selectedText = Utils.Truncate(selectedText, GetMaximumLengthForExtractProperty(extractProperty));

            return selectedText;
        } catch (TaskCanceledException) {
            // Cancellation returns null with no message; a WebException has no special case here
            // and reaches the generic error below.
            return null;
        } catch (Exception) {
            await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender,
                AppResources.RecipeAddFromText_An_error_occured_while_looking_for_a_recipe_Please_try_again_later,
                AppResources.RecipeAddFromText_Add_recipe_from_text_error);
        }

        return null;
    }


    /// <summary>
    /// Sends the text together with a ScannedRecipe copy of the recipe being edited, so the service
    /// can return both the recipe found in the text alone and that recipe merged with the edited
    /// one. Both results are copied into new Recipe objects, so the caller never gets editingRecipe
    /// back.
    /// </summary>
    private async Task<(Recipe scannedRecipe, Recipe editingRecipeAndScannedRecipe)> GetScannedRecipeFromPlainText(
        string text, Recipe editingRecipe)
    {
        var scanExtractRecipeFromPlainTextRequest = new ScanExtractRecipeFromPlainTextRequest();
        scanExtractRecipeFromPlainTextRequest.Text = text;
        scanExtractRecipeFromPlainTextRequest.Recipe = new ScannedRecipe();
        editingRecipe.CopyToScannedRecipe(scanExtractRecipeFromPlainTextRequest.Recipe);

        ScanClient client = new ();
        // CancellationTokenSource must be non-null here; callers assign it just before calling
        // this method.
        ScanExtractRecipeFromPlainTextResponse response =
            await client.ExtractRecipeFromPlainText(scanExtractRecipeFromPlainTextRequest,
                CancellationTokenSource.Token);
        // Only ScannedRecipe decides success; when it is null, both results are null.
        if (response.ScannedRecipe != null) {
            Recipe scannedRecipe = new Recipe();
            scannedRecipe.CopyFromScannedRecipe(response.ScannedRecipe);

            Recipe editingRecipeAndScannedRecipe = new Recipe();
            editingRecipeAndScannedRecipe.CopyFromScannedRecipe(response.CombinedRecipe);

            return (scannedRecipe, editingRecipeAndScannedRecipe);
        }

        return (null, null);
    }

    /// <summary>
    /// The selectedText argument is sent as the request text together with the property to extract.
    /// </summary>
    private async Task<string>
        GetScannedTextFromPlainText(ExtractProperty extractProperty, string selectedText)
    {
        var scanExtractTextFromPlainTextRequest = new ScanExtractTextFromPlainTextRequest();
        scanExtractTextFromPlainTextRequest.Text = selectedText;
        scanExtractTextFromPlainTextRequest.ExtractProperty = extractProperty;

        ScanClient client = new ScanClient();
        var response =
            await client.ExtractTextFromPlainText(scanExtractTextFromPlainTextRequest, CancellationTokenSource.Token);

        // Returned as the service sent it; empty checks and truncation happen in
        // ScanAndGetSelectedText.
        return response.Text;
    }
}
