namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// Asks for the recipe in the text of an earlier scan; Recipe is the recipe being edited, so the
    /// answer can also hold the two combined.
    /// </summary>
    public class ScanExtractRecipeRequest
    {
        public string ScanId { get; set; }
        public ScannedRecipe Recipe { get; set; }
    }
}
