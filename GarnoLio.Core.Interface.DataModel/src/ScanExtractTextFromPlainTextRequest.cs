/*
 * Pairs an input Text string with an ExtractProperty value in one request.
 */
namespace GarnoLio.Core.Interface.DataModel
{
    public class ScanExtractTextFromPlainTextRequest
    {
        public string Text { get; set; }
        public ExtractProperty ExtractProperty { get; set; }
    }
}
