/*
 * Pairs each recipe print text size and page layout with a localized description and exposes the
 * saved choice through static properties backed by app settings. Each getter reads the stored enum
 * under its key, falling back to a default, and returns the matching item from AllItems. Each
 * setter writes the enum's integer value back under the same key, so the enum member order is what
 * the saved settings mean.
 */
using GarnoLio.Core.Common;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public class RecipePrintTextSizeItem
    {
        /// <summary>
        /// Built once, when the class is first used, so the descriptions come from the resources at
        /// that moment; the list is shared by every caller.
        /// </summary>
        public static List<RecipePrintTextSizeItem> AllItems = new List<RecipePrintTextSizeItem> {
                new RecipePrintTextSizeItem { Value = RecipePrintTextSize.Small, Description = Localization.Core.AppResources.Recipe_Print_Text_size_Small },
                new RecipePrintTextSizeItem { Value = RecipePrintTextSize.Medium, Description = Localization.Core.AppResources.Recipe_Print_Text_size_Medium },
                new RecipePrintTextSizeItem { Value = RecipePrintTextSize.Large, Description = Localization.Core.AppResources.Recipe_Print_Text_size_Large },
                new RecipePrintTextSizeItem { Value = RecipePrintTextSize.XLarge, Description = Localization.Core.AppResources.Recipe_Print_Text_size_X_Large }
            };

        public RecipePrintTextSize Value { get; set; }
        public string Description { get; set; }

        public static RecipePrintTextSizeItem SelectedRecipePrintTextSizeItem
        {
            get
            {
                // The setting is read again for each item the lambda tests; if the stored value
                // matches no item, FirstOrDefault yields null.
                return AllItems.Where(i => i.Value == ServiceLocator.AppSettingsUtils.GetEnumAppSetting<RecipePrintTextSize>("RecipePrintTextSize", RecipePrintTextSize.Medium)).FirstOrDefault();
            }
            set
            {
                // Stores the underlying integer, for example Large is saved as 2; a null value
                // throws here.
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("RecipePrintTextSize", (int)value.Value);
            }
        }
    }

    public class RecipePrintPageLayoutItem
    {
        /// <summary>
        /// Built once, when the class is first used, with the descriptions read from the resources
        /// at that moment.
        /// </summary>
        public static List<RecipePrintPageLayoutItem> AllItems = new List<RecipePrintPageLayoutItem> {
                new RecipePrintPageLayoutItem { Value = RecipePrintPageLayout.FullPage, Description = Localization.Core.AppResources.Recipe_Print_Page_layout_Full_page },
                new RecipePrintPageLayoutItem { Value = RecipePrintPageLayout.Compact, Description = Localization.Core.AppResources.Recipe_Print_Page_layout_Compact }
            };

        public RecipePrintPageLayout Value { get; set; }
        public string Description { get; set; }

        public static RecipePrintPageLayoutItem SelectedRecipePrintPageLayoutItem
        {
            get
            {
                // Returns null if the stored value matches neither layout.
                return AllItems.Where(i => i.Value == ServiceLocator.AppSettingsUtils.GetEnumAppSetting<RecipePrintPageLayout>("RecipePrintPageLayout", RecipePrintPageLayout.FullPage)).FirstOrDefault();
            }
            set
            {
                ServiceLocator.AppSettingsUtils.SetEnumAppSetting<int>("RecipePrintPageLayout", (int)value.Value);
            }
        }
    }

    /// <summary>
    /// Saved settings hold these members as integers (Small 0 to XLarge 3), so reordering or
    /// inserting members changes what existing settings select.
    /// </summary>
    public enum RecipePrintTextSize
    {
        Small,
        Medium,
        Large,
        XLarge
    }

    public enum RecipePrintPageLayout
    {
        FullPage,
        Compact
    }
}
