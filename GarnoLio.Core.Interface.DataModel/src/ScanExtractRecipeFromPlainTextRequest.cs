/*
 * Bundles a plain-text string with a ScannedRecipe; both properties are freely settable.
 */
namespace GarnoLio.Core.Interface.DataModel
{
    public class ScanExtractRecipeFromPlainTextRequest
    {
        public string Text { get; set; }
        public ScannedRecipe Recipe { get; set; }
    }
}
