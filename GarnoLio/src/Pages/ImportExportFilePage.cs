using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.DataModel.FileImporters;
using GarnoLio.DataModel;
using Button = Android.Widget.Button;
using Environment = System.Environment;
using Result = Android.App.Result;
using TextView = Android.Widget.TextView;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using Uri = Android.Net.Uri;

namespace GarnoLio.Pages
{
    /// <summary>
    /// SingleTask keeps one instance of this page, so a zip shared while the page is already open
    /// arrives through OnNewIntent rather than creating a second page.
    /// </summary>
    [Activity(LaunchMode = Android.Content.PM.LaunchMode.SingleTask, Exported = true)]
    [IntentFilter(new[] { Intent.ActionSend }, Categories = new[] { Intent.CategoryDefault }, DataMimeType = "application/zip")]
    public class ImportExportFilePage : BasePage, IMessageBoxDialogListener
    {
        private const string dialogConfirmImport = "ConfirmImport";
        private const int OpenDocumentRequestCode = 1;
        private static string TempImportFilename = "TempImportFile.tmp";
        private string downloadsFolderPath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path;
        // The importer chosen by the last button press. All importers share this signature:
        // display name, content stream, a callback that is always passed null here, a flag that is
        // false for the counting pass and true for the saving pass, and a cancellation token.
        private Func<string, Stream, Func<string, Task<MemoryStream>>, bool, CancellationToken, IEnumerable<Recipe>> importRecipesFromFileStream;
        private bool copyToTempFile;
        // Set by the counting pass and then replaced by the lazy sequence that saving enumerates.
        private IEnumerable<Recipe> recipes;
        // Non-null exactly while an operation can be cancelled. OnBackPressed depends on this to
        // decide between cancelling and leaving the page.
        private CancellationTokenSource cancellationTokenSource;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.ImportExportFile);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar_ImportExportFile);
            this.SetSupportActionBar(toolbar);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.Title = AppResources.Settings_Import_Export;

            // The screen is kept on while this page is open so that long imports or exports are
            // not interrupted by the screen sleeping.
            this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            this.FindViewById<TextView>(Resource.Id.text_ImportExportFile_Export_recipes_to).Text = AppResources.ExportFile_Export_recipes_to;
            this.FindViewById<TextView>(Resource.Id.button_ExportFile).Text = FileExporterBase.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.text_ImportExportFile_Import_recipes_from).Text = AppResources.ImportFile_Import_recipes_from;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameGarnoLio).Text = FileImporterGarnoLio.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameAccuChef).Text = FileImporterAccuChef.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameBento).Text = FileImporterBento.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameBigOvenZip).Text = FileImporterBigOvenZip.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameCarta).Text = FileImporterCarta.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameChefTap).Text = FileImporterChefTap.FileNameDescription;
            // Lines under OTHER_APP_IMPORTERS name importers of apps whose file formats have no
            // public description. Those importers are not written, so the lines stay out of the build.
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameComputerCuisineDeluxe).Text = FileImporterComputerCuisineDeluxe.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameCookBook).Text = FileImporterCookBook.FileNameDescription;
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameCookbookManager).Text = FileImporterCookbookManager.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameCookbookWizard).Text = FileImporterCookbookWizard.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameCookMe).Text = FileImporterCookMe.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameCookn).Text = FileImporterCookn.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameCopyMeThat).Text = FileImporterCopyMeThat.FileNameDescription;
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameEasyRecipeDeluxe).Text = FileImporterEasyRecipeDeluxe.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameFoodNetworkRecipeManager).Text = FileImporterFoodNetworkRecipeManager.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameFoodPlanner).Text = FileImporterFoodPlanner.FileNameDescription;
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameHandyCookbook).Text = FileImporterHandyCookBook.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameHomeCookin).Text = FileImporterHomeCookin.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameHotPotRecipeManager).Text = FileImporterHotPotRecipeManager.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameiRecipeBook).Text = FileImporteriRecipeBook.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameKalorio).Text = FileImporterKalorio.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameKochbuch).Text = FileImporterKochbuch.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameLivingCookbook).Text = FileImporterLivingCookbook.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMacGourmet).Text = FileImporterMacGourmet.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMasterCook).Text = FileImporterMasterCook.FileNameDescription;
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMatildasCookbook).Text = FileImporterMatildasCookbook.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMealBoard).Text = FileImporterMealBoard.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMealMaster).Text = FileImporterMealMaster.FileNameDescription;
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMeasuringCup).Text = FileImporterMeasuringCup.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMenuPlanner).Text = FileImporterMenuPlanner.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMjumRecipeScannerManager).Text = FileImporterMjumRecipeScannerManager.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMyCookbook).Text = FileImporterMyCookbook.FileNameDescription;
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMyCookBox).Text = FileImporterMyCookBox.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMyRecipeBible).Text = FileImporterMyRecipeBible.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameMyRecipeBook).Text = FileImporterMyRecipeBook.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameOnetsp).Text = FileImporterOnetsp.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameOrganzimEat).Text = FileImporterOrganizEat.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNamePaprika).Text = FileImporterPaprika.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNamePepperplate).Text = FileImporterPepperplate.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNamePlanToEat).Text = FileImporterPlanToEat.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecetteTek).Text = FileImporterRecetteTek.FileNameDescription;
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecipeBoxWindows).Text = FileImporterRecipeBoxWindows.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecipeBoxiOS).Text = FileImporterRecipeBoxiOSSqlite.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecipeChef).Text = FileImporterRecipeChef.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecipeManagerServingSizer).Text = FileImporterRecipeManagerServingSizer.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecipeMaster).Text = FileImporterRecipeMaster.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecipeMinion).Text = FileImporterRecipeMinion.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecipePad).Text = FileImporterRecipePad.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecipeSage).Text = FileImporterRecipeSage.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRecipeWizard).Text = FileImporterRecipeWizard.FileNameDescription;
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameResortBistro).Text = FileImporterResortBistro.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRezeptbuch).Text = FileImporterRezeptbuch.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRezepte5).Text = FileImporterRezepte5.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameRezkonSuite).Text = FileImporterRezkonvSuite.FileNameDescription;
#if OTHER_APP_IMPORTERS
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameShopNCook).Text = FileImporterShopNCook.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameSavouryPot).Text = FileImporterSavouryPot.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameTheRecipeManager).Text = FileImporterTheRecipeManager.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameWhatsForDinner).Text = FileImporterWhatsForDinner.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameYum).Text = FileImporterYum.FileNameDescription;
#endif
            this.FindViewById<TextView>(Resource.Id.button_ImportFile_FileNameYummySoup).Text = FileImporterYummySoup.FileNameDescription;
            this.FindViewById<TextView>(Resource.Id.text_ImportFile_If_you_would_like_GarnoLio_to_support_importing_from_other_apps_then_please_email_our_support_line).Text = AppResources.ImportFile_If_you_would_like_GarnoLio_to_support_importing_from_other_apps_then_please_email_our_support_line;

            this.FindViewById<Button>(Resource.Id.button_ExportFile).Click += this.Export_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameGarnoLio).Click += this.ImportGarnoLio_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameAccuChef).Click += this.ImportAccuChef_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameBento).Click += this.ImportBento_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameBigOvenZip).Click += this.ImportBigOvenZip_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameCarta).Click += this.ImportCarta_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameChefTap).Click += this.ImportChefTap_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameComputerCuisineDeluxe).Click += this.ImportComputerCuisineDeluxe_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameCookBook).Click += this.ImportCookBook_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameCookbookManager).Click += this.ImportCookbookManager_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameCookbookWizard).Click += this.ImportCookbookWizard_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameCookMe).Click += this.ImportCookMe_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameCookn).Click += this.ImportCookn_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameCopyMeThat).Click += this.ImportCopyMeThat_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameEasyRecipeDeluxe).Click += this.ImportEasyRecipeDeluxe_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameFoodNetworkRecipeManager).Click += this.ImportFoodNetworkRecipeManager_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameFoodPlanner).Click += this.ImportFoodPlanner_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameHandyCookbook).Click += this.ImportHandyCookbook_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameHomeCookin).Click += this.ImportHomeCookin_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameHotPotRecipeManager).Click += this.ImportHotPotRecipeManager_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameiRecipeBook).Click += this.ImportiRecipeBook_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameKalorio).Click += this.ImportKalorio_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameKochbuch).Click += this.ImportKochbuch_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameLivingCookbook).Click += this.ImportLivingCookbook_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMacGourmet).Click += this.ImportMacGourmet_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMasterCook).Click += this.ImportMasterCook_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMatildasCookbook).Click += this.ImportMatildasCookbook_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMealBoard).Click += this.ImportMealBoard_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMealMaster).Click += this.ImportMealMaster_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMeasuringCup).Click += this.ImportMeasuringCup_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMenuPlanner).Click += this.ImportMenuPlanner_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMjumRecipeScannerManager).Click += this.ImportMjumRecipeScannerManager_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMyCookbook).Click += this.ImportMyCookBook_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMyCookBox).Click += this.ImportMyCookBox_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMyRecipeBible).Click += this.ImportMyRecipeBible_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameMyRecipeBook).Click += this.ImportMyRecipeBook_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameOnetsp).Click += this.ImportOnetsp_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameOrganzimEat).Click += this.ImportOrganizEat_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNamePaprika).Click += this.ImportPaprika_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNamePepperplate).Click += this.ImportPepperplate_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNamePlanToEat).Click += this.ImportPlanToEat_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecetteTek).Click += this.ImportRecetteTek_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecipeBoxiOS).Click += this.ImportRecipeBoxiOS_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecipeBoxWindows).Click += this.ImportRecipeBoxWindows_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecipeChef).Click += this.ImportRecipeChef_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecipeMaster).Click += this.ImportRecipeMaster_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecipeMinion).Click += this.ImportRecipeMinion_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecipePad).Click += this.ImportRecipePad_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecipeSage).Click += this.ImportRecipeSage_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecipeWizard).Click += this.ImportRecipeWizard_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameResortBistro).Click += this.ImportResortBistro_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRezeptbuch).Click += this.ImportRezeptBuch_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRezepte5).Click += this.ImportRezepte5_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRezkonSuite).Click += this.ImportRezkonvSuite_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameSavouryPot).Click += this.ImportSavouryPot_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameShopNCook).Click += this.ImportShopNCook_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameTheRecipeManager).Click += this.ImportTheRecipeManager_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameWhatsForDinner).Click += this.ImportWhatsForDinner_Click;
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameYum).Click += this.ImportYum_Click;
#endif
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameYummySoup).Click += this.ImportYummySoup_Click;
#if OTHER_APP_IMPORTERS
            this.FindViewById<Button>(Resource.Id.button_ImportFile_FileNameRecipeManagerServingSizer).Click += this.ImportRecipeManagerServingSizer_Click;
#endif

            // This handles a zip shared at the moment the page is first created.
            this.HandleAnyIntent(this.Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // This handles a zip shared while the single-task page already exists.
            this.HandleAnyIntent(intent);
        }

        private void HandleAnyIntent(Intent intent)
        {
            // Only a zip sent with ACTION_SEND is acted on. Every other launch just shows the
            // page.
            if (intent.Action == Intent.ActionSend && intent.Type == "application/zip")
            {
                // The shared zip is imported half a second later from a posted callback, so
                // OnCreate or OnNewIntent finishes before the import starts showing popups.
                new Handler().PostDelayed(() =>
                {
                    this.ImportRecipesFromIntent(intent);
                }, delayMillis: 500);
            }
        }

        // While an export, read or save is running, back cancels it and stays on the page. Only
        // when nothing is running does back leave the page.
        public override void OnBackPressed()
        {
            if (this.cancellationTokenSource != null)
            {
                // The source is cleared right after cancelling, so a second press of back leaves
                // the page even if the operation has not stopped yet.
                this.cancellationTokenSource.Cancel();
                this.cancellationTokenSource = null;
            }
            else
            {
                base.OnBackPressed();
            }
        }

        // async void is used because this is an event handler. The source lets the back button
        // cancel the export while it runs.
        private async void Export_Click(object sender, EventArgs e)
        {
            this.cancellationTokenSource = new CancellationTokenSource();

            await new FileExporter().ExportAllRecipes(this, this.cancellationTokenSource);

            // This is cleared only when the export task completes. If the export throws, the
            // source stays set and back keeps cancelling rather than leaving.
            this.cancellationTokenSource = null;
        }

        private void ImportGarnoLio_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterGarnoLio.ImportFromFileStream);

        private void ImportAccuChef_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterAccuChef.ImportFromFileStream);

        private void ImportBento_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterBento.ImportFromFileStream);

        private void ImportBigOvenZip_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterBigOvenZip.ImportFromFileStream);

        private void ImportCarta_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterCarta.ImportFromFileStream);

        private void ImportChefTap_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterChefTap.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportComputerCuisineDeluxe_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterComputerCuisineDeluxe.ImportFromFileStream);
#endif

        private void ImportCookBook_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterCookBook.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportCookbookManager_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterCookbookManager.ImportFromFileStream);

        private void ImportCookbookWizard_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterCookbookWizard.ImportFromFileStream);

        private void ImportCookMe_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterCookMe.ImportFromFileStream);
#endif

        private void ImportCookn_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterCookn.ImportFromFileStream);

        private void ImportCopyMeThat_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterCopyMeThat.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportEasyRecipeDeluxe_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterEasyRecipeDeluxe.ImportFromFileStream);
#endif

        private void ImportFoodNetworkRecipeManager_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterFoodNetworkRecipeManager.ImportFromFileStream);

        private void ImportFoodPlanner_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterFoodPlanner.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportHandyCookbook_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterHandyCookBook.ImportFromFileStream);
#endif

        private void ImportLivingCookbook_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterLivingCookbook.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportHomeCookin_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterHomeCookin.ImportFromFileStream);

        private void ImportHotPotRecipeManager_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterHotPotRecipeManager.ImportFromFileStream);
#endif

        // iRecipeBook, like the other importers wired to the copied variant, is also given a
        // temp-file path instead of just the display name.
#if OTHER_APP_IMPORTERS
        private void ImportiRecipeBook_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporteriRecipeBook.ImportFromFileStream);

        private void ImportKalorio_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterKalorio.ImportFromFileStream);
#endif

        private void ImportKochbuch_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterKochbuch.ImportFromFileStream);

        private void ImportMacGourmet_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMacGourmet.ImportFromFileStream);

        private void ImportMasterCook_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMasterCook.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportMatildasCookbook_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMatildasCookbook.ImportFromFileStream);

        private void ImportMealBoard_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMealBoard.ImportFromFileStream);
#endif

        private void ImportMealMaster_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMealMaster.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportMeasuringCup_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMeasuringCup.ImportFromFileStream);

        private void ImportMenuPlanner_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporterMenuPlanner.ImportFromFileStream);

        private void ImportMjumRecipeScannerManager_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMjumRecipeScannerManager.ImportFromFileStream);
#endif

        private void ImportMyCookBook_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMyCookbook.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportMyCookBox_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMyCookBox.ImportFromFileStream);

        private void ImportMyRecipeBible_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterMyRecipeBible.ImportFromFileStream);

        private void ImportMyRecipeBook_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporterMyRecipeBook.ImportFromFileStream);

        private void ImportOnetsp_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterOnetsp.ImportFromFileStream);

        private void ImportOrganizEat_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporterOrganizEat.ImportFromFileStream);
#endif

        private void ImportPaprika_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterPaprika.ImportFromFileStream);

        private void ImportPepperplate_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporterPepperplate.ImportFromFileStream);

        private void ImportPlanToEat_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterPlanToEat.ImportFromFileStream);

        private void ImportRecetteTek_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterRecetteTek.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportRecipeBoxiOS_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporterRecipeBoxiOSSqlite.ImportFromFileStream);

        private void ImportRecipeBoxWindows_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterRecipeBoxWindows.ImportFromFileStream);

        private void ImportRecipeChef_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterRecipeChef.ImportFromFileStream);

        private void ImportRecipeManagerServingSizer_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporterRecipeManagerServingSizer.ImportFromFileStream);

        private void ImportRecipeMaster_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporterRecipeMaster.ImportFromFileStream);

        private void ImportRecipeMinion_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporterRecipeMinion.ImportFromFileStream);
#endif

        private void ImportRecipePad_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterRecipePad.ImportFromFileStream);

        private void ImportRecipeSage_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterRecipeSage.ImportFromFileStream);

        private void ImportRecipeWizard_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterRecipeWizard.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportResortBistro_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterResortBistro.ImportFromFileStream);

        private void ImportRezeptBuch_Click(object sender, EventArgs e) => this.ImportRecipesFromFileCopiedToTempFolder(FileImporterRezeptbuch.ImportFromFileStream);

        private void ImportRezepte5_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterRezepte5.ImportFromFileStream);
#endif

        private void ImportRezkonvSuite_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterRezkonvSuite.ImportFromFileStream);

#if OTHER_APP_IMPORTERS
        private void ImportSavouryPot_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterSavouryPot.ImportFromFileStream);

        private void ImportShopNCook_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterShopNCook.ImportFromFileStream);

        private void ImportTheRecipeManager_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterTheRecipeManager.ImportFromFileStream);

        private void ImportWhatsForDinner_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterWhatsForDinner.ImportFromFileStream);

        private void ImportYum_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterYum.ImportFromFileStream);
#endif

        private void ImportYummySoup_Click(object sender, EventArgs e) => this.ImportRecipesFromFile(FileImporterYummySoup.ImportFromFileStream);

        // Importers that need only the stream and display name use this variant.
        private void ImportRecipesFromFile(Func<string, Stream, Func<string, Task<MemoryStream>>, bool, CancellationToken, IEnumerable<Recipe>> importRecipesFromFileStream)
            => this.ImportRecipesFromFileInternal(importRecipesFromFileStream, false);

        // Importers that need a real file on disk use this variant. The content is copied to the
        // temp folder for the duration of the import.
        private void ImportRecipesFromFileCopiedToTempFolder(Func<string, Stream, Func<string, Task<MemoryStream>>, bool, CancellationToken, IEnumerable<Recipe>> importRecipesFromFileStream)
            => this.ImportRecipesFromFileInternal(importRecipesFromFileStream, true);

        private void ImportRecipesFromFileInternal(Func<string, Stream, Func<string, Task<MemoryStream>>, bool, CancellationToken, IEnumerable<Recipe>> importRecipesFromFileStream, bool copyToTempFile)
        {
            // Android API 18 and below has no ACTION_OPEN_DOCUMENT, so file import is refused
            // there with a message.
            if ((int)Android.OS.Build.VERSION.SdkInt <= 18)
            {
                MessageBoxUtils.ShowMessageBox(this, AppResources.ImportFile_Import_recipes_Importing_recipes_from_a_file_is_not_supported_in_this_version_of_Android, AppResources.ImportFile_Import_recipes);
                return;
            }

            // The chosen importer and copy mode are kept in fields because the picked document
            // comes back later in OnActivityResult, not in this call.
            this.importRecipesFromFileStream = importRecipesFromFileStream;
            this.copyToTempFile = copyToTempFile;
            
            // The system document picker, limited to openable items of any MIME type. The importer
            // itself decides whether the chosen file's content is readable.
            var i = new Intent(Intent.ActionOpenDocument);
            i.AddCategory(Intent.CategoryOpenable);
            i.SetType("*/*");
            this.StartActivityForResult(i, OpenDocumentRequestCode);
        }

        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Results for other request codes, cancelled pickers and empty results are ignored.
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Result.Ok && requestCode == OpenDocumentRequestCode && data != null)
            {
                Uri uri = data.Data;

                // The importer and copy mode recorded when the button was pressed are used here.
                // This relies on the page not being recreated between launching the picker and
                // getting the result.
                await this.ImportFromUri(uri, this.importRecipesFromFileStream, this.copyToTempFile);
            }
        }

        private async void ImportRecipesFromIntent(Intent intent)
        {
            // A send intent with no stream extra is ignored without any message.
            Uri uri = intent.GetParcelableExtra(Intent.ExtraStream) as Uri;

            if (uri != null)
            {
                // Shared zips are always read with the GarnoLio importer and never copied to
                // a temp file.
                await this.ImportFromUri(uri, FileImporterGarnoLio.ImportFromFileStream, false);
            }
        }

        private async Task ImportFromUri(Uri uri, Func<string, Stream, Func<string, Task<MemoryStream>>, bool, CancellationToken, IEnumerable<Recipe>> importRecipesFromFileStream, bool copyToTempFile)
        {
            // The content resolver gives back only a display name, not a real path.
            // originalFilePath holds that name, and it is used for the importer's file-name
            // argument and for the dialog text.
            var cursor = this.ContentResolver.Query(uri, null, null, null, null);
            int nameIndex = cursor.GetColumnIndex(OpenableColumns.DisplayName);
            cursor.MoveToFirst();

            string originalFilePath = cursor.GetString(nameIndex);
            string filePath = string.Empty;
            string tempFilePath = string.Empty;

            try
            {
                if (copyToTempFile)
                {
                    // The temp file always has the same fixed name in the temp folder, so each
                    // copy-mode import overwrites the previous one.
                    tempFilePath = Path.Combine(Path.GetTempPath(), TempImportFilename);

                    using (var file = File.Create(tempFilePath))
                    {
                        // The whole picked document is copied to disk so that importers needing a
                        // real file path can open it. The stream passed to them still comes
                        // separately from GetStream.
                        this.ContentResolver.OpenInputStream(uri).CopyTo(file);
                    }

                    filePath = tempFilePath;
                }
                else
                {
                    filePath = originalFilePath;
                }

                this.cancellationTokenSource = new CancellationTokenSource();
                // popup is declared outside the try so the catch blocks can dismiss it.
                // ShowProgressPopup is the first call inside the try, so the popup exists before
                // the task that could fail starts.
                PopupWindow popup = null;
                int recipeCount = 0;

                try
                {
                    popup = PopupHelper.ShowProgressPopup(this, AppResources.ImportFile_Reading_recipes);
                    // This first pass is passed false and exists only to count the recipes.
                    // Count() forces the whole enumeration inside Task.Run, so the parsing runs
                    // off the UI thread. The token given to Task.Run only stops the task if it has
                    // not started yet. Once parsing is under way, cancelling depends on the
                    // importer checking the token it is handed.
                    await Task.Run(() => { this.recipes = importRecipesFromFileStream(filePath, this.GetStream(uri), null, false, this.cancellationTokenSource.Token); recipeCount = this.recipes.Count(); }, this.cancellationTokenSource.Token);

                    // Clearing the source once reading ends lets the back button leave the page
                    // again rather than cancel an operation that has finished.
                    this.cancellationTokenSource = null;
                    popup.Dismiss();
                }
                catch (OperationCanceledException)
                {
                    // On cancel, the popup is closed and the method returns quietly. No recipes
                    // are saved and no message is shown.
                    this.cancellationTokenSource = null;
                    popup.Dismiss();
                    return;
                }
                catch (Exception)
                {
                    // Any other failure while reading is reported as an unrecognised file format,
                    // whatever its actual cause.
                    this.cancellationTokenSource = null;
                    popup.Dismiss();

                    await MessageBoxUtils.ShowMessageBox(this, AppResources.ImportFile_If_you_continue_to_receive_this_error_please_email_our_support_line, AppResources.ImportFile_Unrecognized_file_format);
                    return;
                }

                // The licence check is given the count from the first pass. Nothing is re-parsed
                // or saved unless it allows the import.
                if (await LicensingCore.CanImportFile(recipeCount, this))
                {
                    // This new source is kept for the save step in MessageBoxDialogDismissed,
                    // which reads its token. While it is set, pressing back cancels instead of
                    // leaving the page.
                    this.cancellationTokenSource = new CancellationTokenSource();
                    // This second pass is passed true and reads a fresh in-memory copy, because
                    // GetStream's first copy was used up by the counting pass. The result is lazy:
                    // no parsing happens here, only later when SaveAllRecipes enumerates it.
                    // Take(recipeCount) caps the import at the number shown in the confirmation
                    // dialog and passed to the licence check.
                    this.recipes = importRecipesFromFileStream(filePath, this.GetStream(uri), null, true, this.cancellationTokenSource.Token).Take(recipeCount);
                    this.ShowConfirmImportMessageBoxDialog(recipeCount, Path.GetFileName(originalFilePath));
                }
            }
            finally
            {
                // This runs on every exit, including cancel, error and a refused licence, so the
                // temp copy does not outlive the call. Failures to delete are ignored so they
                // cannot hide the outcome of the import.
                if (copyToTempFile)
                {
                    try
                    {
                        File.Delete(tempFilePath);
                    }
                    catch { }
                }                
            }
        }

        // This reads the entire document into memory and rewinds to the start, giving the importer
        // a seekable stream. Memory use grows with file size. Each call opens the URI again, so
        // each call yields an independent copy.
        private Stream GetStream(Uri uri)
        {
            Stream stream = this.ContentResolver.OpenInputStream(uri);
            MemoryStream memoryStream = new MemoryStream();
            stream.CopyTo(memoryStream);
            memoryStream.Seek(0, SeekOrigin.Begin);

            return memoryStream;
        }

        private void ShowConfirmImportMessageBoxDialog(int recipeCount, string filename)
        {
            // The dialog tag lets MessageBoxDialogDismissed tell this confirmation apart from
            // other dialogs.
            MessageBoxDialog.Show(
                this,
                AppResources.ImportFile_Import_recipes,
                string.Format(AppResources.ImportFile_NUMBER_OF_RECIPES_Recipes_Found, recipeCount, filename) + Environment.NewLine + Environment.NewLine + AppResources.ImportFile_Would_you_like_to_import_these_recipes,
                AppResources.App_OK,
                AppResources.App_Cancel,
                true,
                dialogConfirmImport);
        }

        // Only the first button (OK) of the confirmation dialog starts saving. Cancel leaves the
        // parsed recipes unsaved.
        public async void MessageBoxDialogDismissed(string dialogTag, CustomMessageBoxResult result)
        {
            if (dialogTag == dialogConfirmImport && result == CustomMessageBoxResult.PositiveButton)
            {
                PopupWindow popup = null;
                int recipeCount = 0;

                try
                {
                    popup = PopupHelper.ShowProgressPopup(this, AppResources.ImportFile_Saving_recipes);
                    // Enumerating this.recipes here is what actually runs the second parse, so
                    // both parsing and saving happen on the worker task. The returned count is
                    // what SaveAllRecipes reports, and it may differ from the count that was
                    // confirmed.
                    await Task.Run(async () => { recipeCount = await FileImporter.SaveAllRecipes(this.recipes, this.cancellationTokenSource.Token); }, this.cancellationTokenSource.Token);

                    this.cancellationTokenSource = null;
                    popup.Dismiss();

                    // The success message reports the number SaveAllRecipes returned.
                    await MessageBoxUtils.ShowMessageBox(this, string.Format(AppResources.ImportFile_NUMBER_OF_RECIPES_recipes_imported, recipeCount), AppResources.ImportFile_Import_recipes);
                }
                catch (OperationCanceledException)
                {
                    // Cancelling during the save returns without a summary. Any recipes already
                    // written before the cancel are not rolled back here.
                    this.cancellationTokenSource = null;
                    popup.Dismiss();
                    return;
                }
                catch (Exception)
                {
                    // A save failure is shown with the same unrecognised-format message as a read
                    // failure.
                    this.cancellationTokenSource = null;
                    popup.Dismiss();

                    await MessageBoxUtils.ShowMessageBox(this, AppResources.ImportFile_If_you_continue_to_receive_this_error_please_email_our_support_line, AppResources.ImportFile_Unrecognized_file_format);
                    return;
                }
            }
        }
    }
}
