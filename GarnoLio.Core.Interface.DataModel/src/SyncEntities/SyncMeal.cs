using System;

namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a meal in the meal planner.
    /// </summary>
    public class SyncMeal : SyncEntityBase
    {
        public DateTime MealDate { get; set; }
        public int MealTime { get; set; }
        public string MealTypeName { get; set; }
        public string Title { get; set; }
        public int Colour { get; set; }
        public string Scale { get; set; }
        public string Notes { get; set; }
    }
}
