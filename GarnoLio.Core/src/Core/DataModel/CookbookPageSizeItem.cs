/*
 * Describes page sizes in inches with an optional name and a derived label, and builds the
 * selectable size list: ten preset sizes, with the current size added at the top when it matches
 * none of them exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public class CookbookPageSizeItem
    {
        /// <summary>
        /// Changing one of these constants does not change DefaultPageSizeItems, which spells out
        /// its own numbers.
        /// </summary>
        public const double LetterWidthInches = 8.5;
        public const double LetterHeightInches = 11.0;

        public const double HalfLetterWidthInches = 5.5;
        public const double HalfLetterHeightInches = 8.5;

        public const double A4WidthInches = 8.27;
        public const double A4HeightInches = 11.69;

        public const double A5WidthInches = 5.83;
        public const double A5HeightInches = 8.27;

        public const double Card5x7WidthInches = 5.0;
        public const double Card5x7HeightInches = 7.0;

        public const double Card4x6WidthInches = 4.0;
        public const double Card4x6HeightInches = 6.0;

        public const double Card3x5WidthInches = 3.0;
        public const double Card3x5HeightInches = 5.0;

        public string Name { get; set; }

        public double WidthInches { get; set; }

        public double HeightInches { get; set; }

        public string Description
        {
            get
            {
                // Dimensions use the format 0.##, which drops trailing zeros and rounds to two
                // decimals; e.g. A4 gives A4 8.27" x 11.69" and an unnamed 10 by 10 gives 10" x
                // 10".
                string dims = string.Format("{0:0.##}\" x {1:0.##}\"", this.WidthInches, this.HeightInches);
                if(string.IsNullOrEmpty(this.Name))
                {
                    return dims;
                }
                return this.Name + " " + dims;
            }
        }

        /// <summary>
        /// Four named paper sizes, then six unnamed sizes labelled by their dimensions alone; the
        /// list is static and mutable.
        /// </summary>
        public static List<CookbookPageSizeItem> DefaultPageSizeItems = new List<CookbookPageSizeItem>()
        {
            new CookbookPageSizeItem { Name = "Letter", WidthInches = 8.5, HeightInches = 11.0 },
            new CookbookPageSizeItem { Name = "A4", WidthInches = 8.27, HeightInches = 11.69 },
            new CookbookPageSizeItem { Name = "Half Letter", WidthInches = 5.5, HeightInches = 8.5 },
            new CookbookPageSizeItem { Name = "A5", WidthInches = 5.83, HeightInches = 8.27 },
            new CookbookPageSizeItem { WidthInches = 10.0, HeightInches = 10.0 },
            new CookbookPageSizeItem { WidthInches = 8.0, HeightInches = 8.0 },
            new CookbookPageSizeItem { WidthInches = 6.0, HeightInches = 9.0 },
            new CookbookPageSizeItem { WidthInches = 5.0, HeightInches = 7.0 },
            new CookbookPageSizeItem { WidthInches = 4.0, HeightInches = 6.0 },
            new CookbookPageSizeItem { WidthInches = 3.0, HeightInches = 5.0 },
        };

        /// <summary>
        /// ToList copies the list, so the insert leaves DefaultPageSizeItems unchanged, though the
        /// items themselves are shared. Matching uses exact double equality on both sides, so 8.5
        /// by 11 adds nothing while 7 by 10 puts an unnamed 7" x 10" entry first; swapped width and
        /// height also count as no match.
        /// </summary>
        public static List<CookbookPageSizeItem> CreateCookbookPageSizeItems(double currentPageWidthInches, double currentPageHeightInches)
        {
            List<CookbookPageSizeItem> cookbookPageSizes = DefaultPageSizeItems.ToList();
            if(!cookbookPageSizes.Any((psi) => psi.WidthInches == currentPageWidthInches && psi.HeightInches == currentPageHeightInches))
            {
                cookbookPageSizes.Insert(0, new CookbookPageSizeItem() { WidthInches = currentPageWidthInches, HeightInches = currentPageHeightInches });
            }
            return cookbookPageSizes;
        }
    }
}
