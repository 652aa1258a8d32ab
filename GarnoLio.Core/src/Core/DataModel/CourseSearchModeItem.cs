/*
 * Pairs each MultipleValueSearchMode value with a localized phrase describing how recipe courses
 * are matched, and keeps one shared static list of the three choices.
 */
using Localization.Core;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public class CourseSearchModeItem : ISearchModeItem
    {
        public MultipleValueSearchMode Value { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// A static, settable field shared by every caller; the entries are in Any, All, None
        /// order.
        /// </summary>
        public static List<CourseSearchModeItem> AllItems = new List<CourseSearchModeItem>
        {
            new CourseSearchModeItem { Value = MultipleValueSearchMode.Any, Description = AppResources.RecipeList_Any_of_these_courses },
            new CourseSearchModeItem { Value = MultipleValueSearchMode.All, Description = AppResources.RecipeList_All_of_these_courses },
            new CourseSearchModeItem { Value = MultipleValueSearchMode.None, Description = AppResources.RecipeList_No_courses }
        };
    }
}
