/*
 * Returns two separate ScannedRecipe values, ScannedRecipe and CombinedRecipe, each settable
 * independently.
 */
namespace GarnoLio.Core.Interface.DataModel
{
    public class ScanExtractRecipeFromPlainTextResponse
    {
        public ScannedRecipe ScannedRecipe { get; set; }
        public ScannedRecipe CombinedRecipe { get; set; }
    }
}
