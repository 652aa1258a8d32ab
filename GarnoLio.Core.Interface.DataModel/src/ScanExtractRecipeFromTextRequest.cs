namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// The text of a social post, and where it comes from, sent for recipe extraction.
    /// </summary>
    public class ScanExtractRecipeFromTextRequest
    {
        public string Text { get; set; }
        public ScanExtractRecipeFromTextSource ScanExtractRecipeFromTextSource { get; set; }
    }
}
