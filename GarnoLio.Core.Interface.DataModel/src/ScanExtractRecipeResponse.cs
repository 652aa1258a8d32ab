namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// The recipe found in a scan, and that recipe combined with the one sent in the request.
    /// </summary>
    public class ScanExtractRecipeResponse
    {
        public ScannedRecipe ScannedRecipe { get; set; }
        public ScannedRecipe CombinedRecipe { get; set; }
    }
}
