using GarnoLio.Core.Common;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A span of days offered by the meal planner filters of the advanced search.
    /// </summary>
    public class SelectableDays
    {
        public int Days { get; set; }
        public string Description { get; set; }

        public SelectableDays(int days)
        {
            Days = days;
            Description = Formatting.FormatDaysInMealPlanner(days);
        }
    }
}
