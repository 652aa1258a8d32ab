/*
 * Defines share or stop-sharing outcomes and the callback returning that outcome, a tag and the
 * meal planner involved.
 */
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Views
{
    public enum ShareMealPlannerDialogResult
    {
        StopSharing,
        Share
    }

    public interface IShareMealPlannerDialogListener
    {
        void ShareMealPlannerDialogDismissed(string tag, ShareMealPlannerDialogResult result, MealPlanner mealPlanner);
    }
}
