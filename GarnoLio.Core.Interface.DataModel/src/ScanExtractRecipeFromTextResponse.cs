namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// The recipe found in a post's text; null when there is none.
    /// </summary>
    public class ScanExtractRecipeFromTextResponse
    {
        public ScannedRecipe ScannedRecipe { get; set; }
    }
}
