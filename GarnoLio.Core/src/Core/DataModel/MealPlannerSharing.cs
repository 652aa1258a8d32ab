/*
 * Static helpers that turn a MealPlanner's share id into a calendar feed address and switch
 * sharing on or off. Sharing first needs the licensing check to pass.
 */
using GarnoLio.Core.Common;
using Localization.Core;
using System;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    public class MealPlannerSharing
    {
        const string baseServiceUri = "https://planner-service.example";

        #region Sharing

        /// <summary>
        /// Each call makes a new GUID and shortens it through GuidUtils.
        /// </summary>
        public static string CreateShareId()
        {
            return GuidUtils.EncodeToShortString(Guid.NewGuid());
        }

        /// <summary>
        /// An unshared planner yields an empty string, not null; otherwise the share id is placed
        /// in an .ics path under the service base.
        /// </summary>
        public static string ShareUri(MealPlanner mealPlanner)
        {
            if (!mealPlanner.IsShared)
            {
                return String.Empty;
            }

            return string.Format("{0}/mealplanner/{1}/mealplanner.ics", baseServiceUri, mealPlanner.ShareId);
        }

        /// <summary>
        /// Returns false only when licensing refuses. It returns true both when a new share id is
        /// created and when the planner was already shared, and an existing id is kept.
        /// </summary>
        public static async Task<bool> ShareMealPlanner(object caller, MealPlanner mealPlanner, string timeZone)
        {
            if (!await LicensingCore.CanShareMealPlanner(caller))
            {
                return false;
            }

            if (!mealPlanner.IsShared)
            {
                await mealPlanner.CreateShareId(timeZone);
            }

            return true;
        }

        public static async Task StopSharing(MealPlanner mealPlanner)
        {
            await mealPlanner.RemoveShareId();
        }

        #endregion
    }
}
