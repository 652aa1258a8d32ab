/*
 * A plain carrier for a recipe title and scale, both held as text.
 */
namespace GarnoLio.Core.DataModel
{
    public class MealPlannerPageNavigationParameters
    {
        public string RecipeTitle;
        public string RecipeScale;
    }
}
