/*
 * Pairs each ValueComparer with a localized description and a symbol: "<" for LessThan and ">" for
 * MoreThan. GetDescription and GetShortDescription return the first entry matching the comparer. A
 * comparer with no entry makes FirstOrDefault return null, and the property access then throws
 * NullReferenceException.
 */
using System.Collections.Generic;
using System.Linq;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public class ValueComparerItem
    {
        public ValueComparer ValueComparer { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }

        public static List<ValueComparerItem> ValueComparerItems = new List<ValueComparerItem>
        {
            new ValueComparerItem { ValueComparer = ValueComparer.LessThan, Description = AppResources.RecipeList_less_than, ShortDescription = "<" },
            new ValueComparerItem { ValueComparer = ValueComparer.MoreThan, Description = AppResources.RecipeList_more_than, ShortDescription = ">" },
        };

        public static string GetDescription(ValueComparer valueComparer)
        {
            return ValueComparerItems.FirstOrDefault(t => t.ValueComparer == valueComparer).Description;
        }
        public static string GetShortDescription(ValueComparer valueComparer)
        {
            return ValueComparerItems.FirstOrDefault(t => t.ValueComparer == valueComparer).ShortDescription;
        }
    }
}
