/*
 * Wraps a single settable Text string; the response carries nothing else.
 */
namespace GarnoLio.Core.Interface.DataModel
{
    public class ScanExtractTextFromPlainTextResponse
    {
        public string Text { get; set; }
    }
}
