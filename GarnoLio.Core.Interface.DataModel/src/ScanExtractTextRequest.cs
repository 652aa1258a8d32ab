namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// Asks for the text of an earlier scan, cleaned up as the given part of a recipe.
    /// </summary>
    public class ScanExtractTextRequest
    {
        public string ScanId { get; set; }
        public ExtractProperty ExtractProperty { get; set; }
    }
}
