namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// The text extracted from a scan; null when none was found.
    /// </summary>
    public class ScanExtractTextResponse
    {
        public string Text { get; set; }
    }
}
