/*
 * Carries, as plain public fields, the recipe and the details of how it was captured that
 * PageRecipeScanPreview needs when it is navigated to.
 */
namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Parameters for when navigating to PageRecipeScanPreview.
    /// </summary>
    public class RecipeScanPreviewPageNavigationParameters
    {
        #region Individual Fields

        public Recipe Recipe;
        public bool IsScan;
        public bool IsAddFromText;
        public ScanPageMode ScanPageMode;
        public int PdfPageCount;
        public int ScaledPhotosAddedToRecipe;
        public string RecipePhotosTempFileName;

        #endregion
    }

}
