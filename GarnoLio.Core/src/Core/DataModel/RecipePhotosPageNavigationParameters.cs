/*
 * Holds a recipe identifier and a photo index as two public fields, with no checks.
 */
namespace GarnoLio.Core.DataModel
{
    public class RecipePhotosPageNavigationParameters
    {
        public string RecipeId;
        public int PhotoIndex;
    }
}
