/*
 * Exports recipes to a single file in the public Downloads folder, after first checking write
 * permission. A progress popup stays up while the export runs on a background task. The finished
 * file is registered with DownloadManager as a completed download, and a message box then reports
 * the recipe count and the path. Cancellation deletes the partial file without a message, and any
 * other exception is shown to the user.
 */
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Localization.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Common;

namespace GarnoLio.DataModel
{
    //https://developer.android.com/training/data-storage/shared/mediastore
    //https://developer.android.com/reference/android/app/DownloadManager
    public class FileExporter : FileExporterBase
    {
        private string GarnoLioImportExportFolder
        {
            get
            {
                return Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path;
            }
        }

        public async Task ExportAllRecipes(Activity activity, CancellationTokenSource cancellationTokenSource)
        {
            await ExportRecipes(activity, cancellationTokenSource, AllRecipesToExport);
        }

        public async Task ExportRecipes(Activity activity, CancellationTokenSource cancellationTokenSource, IEnumerable<Core.DataModel.Recipe> recipes)
        {
            int recipeCount;

            // Without permission the method returns at once, with no popup and no message.
            if (!PermissionHelper.CheckOrRequestPermissionForWriteExternalStorage(activity))
            {
                return;
            }

            string exportFile = Path.Combine(GarnoLioImportExportFolder, ExportFileName);

            Android.Widget.PopupWindow popup = null;
            try
            {
                popup = PopupHelper.ShowProgressPopup(activity, AppResources.ExportFile_Exporting_recipes);
                // Set inside the background lambda and read only after the await has completed.
                recipeCount = 0;

                // A token that is already cancelled, or a cancellation seen by the export, throws
                // an OperationCanceledException into the first handler below.
                await Task.Run(async () =>
                {
                    using (var stream = File.Create(exportFile))
                    {
                        recipeCount = await ExportRecipesAsHtml(recipes, stream, cancellationTokenSource.Token);
                    }
                }, cancellationTokenSource.Token);

                var downloadManager = (DownloadManager)activity.GetSystemService(Context.DownloadService);
                // The length is read after the stream has been disposed, so it reflects the whole
                // written file.
                downloadManager.AddCompletedDownload(Path.GetFileName(exportFile), App.Current.AppName, false, "application/zip", exportFile, new System.IO.FileInfo(exportFile).Length, true);

                popup.Dismiss();
                await MessageBoxUtils.ShowMessageBox(activity, string.Format(AppResources.ExportFile_Recipes_exported_to, recipeCount, exportFile), AppResources.ExportFile_Export_recipes);
            }
            catch (System.OperationCanceledException)
            {
                popup.Dismiss();
                // Errors from the deletion are ignored, and nothing is shown for a cancelled
                // export.
                try
                {
                    File.Delete(exportFile);
                }
                catch { }
            }
            catch (System.Exception e)
            {
                popup.Dismiss();
                await MessageBoxUtils.ShowMessageBox(activity, e.Message, AppResources.ExportFile_Export_recipes);
            }
        }
    }
}
