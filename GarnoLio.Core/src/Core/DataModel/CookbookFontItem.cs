/*
 * Builds the font choices for a cookbook: a localized default entry first, then the given system
 * fonts sorted by name, with the cookbook's current font added when it is missing from them.
 */
using System.Collections.Generic;
using System.Linq;
using GarnoLio.Core.Common;
using Sqlite.Core;
using Localization.Core;

namespace GarnoLio.Core.DataModel
{
    public class CookbookFontItem
    {
        public const string DefaultFontValue = "";

        public string Value { get; set; }

        public string Description { get; set; }

        public static List<CookbookFontItem> CreateCookbookFontItems(List<string> systemFonts, string currentCookbookFont)
        {
            List<CookbookFontItem> result = new List<CookbookFontItem>
            {
                new CookbookFontItem { Value = CookbookFontItem.DefaultFontValue, Description = AppResources.Cookbook_Page_Font_Default }
            };

            // A null or empty current font adds nothing; otherwise a missing font is appended to
            // the caller's own systemFonts list, so that list is changed too.
            if (!string.IsNullOrEmpty(currentCookbookFont) && !systemFonts.Contains(currentCookbookFont))
            {
                systemFonts.Add(currentCookbookFont);
            }

            // Only the fonts are sorted, so the default entry stays first; e.g. ["Times", "Arial"]
            // gives Default, Arial, Times.
            result.AddRange(systemFonts.Select(sf => new CookbookFontItem { Value = sf, Description = sf }).OrderBy(i => i.Description));

            return result;
        }
    }
}
