using System;
using System.Collections.Generic;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// What the meal plan creator plans: the meal type and days, and the recipes it picks from.
    /// </summary>
    public class MealPlanCreatorSearchQuery
    {
        public MealType MealType { get; set; }
        public int NumberOfDays { get; set; }
        public DateTime StartDate { get; set; }
        public bool ExcludeWeekends { get; set; }

        public List<string> Courses { get; set; } = new List<string>();
        public List<string> Categories { get; set; } = new List<string>();
        public List<string> Collections { get; set; } = new List<string>();
        public MultipleValueSearchMode CourseSearchMode { get; set; }
        public MultipleValueSearchMode CategorySearchMode { get; set; }
        public MultipleValueSearchMode CollectionSearchMode { get; set; }

        /// <summary>
        /// Words of which a recipe must hold any.
        /// </summary>
        public List<string> AnyWordsList { get; set; } = new List<string>();
    }
}
