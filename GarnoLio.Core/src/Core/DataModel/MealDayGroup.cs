using System;
using System.Collections.ObjectModel;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// One day of the meal planner with its meals.
    /// </summary>
    public class MealDayGroup
    {
        public DateTime Date { get; set; }
        public string FormattedDate { get; set; }
        public ObservableCollection<SelectableObject<Meal>> Meals { get; set; }
    }
}
