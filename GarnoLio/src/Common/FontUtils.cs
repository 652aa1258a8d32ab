/*
 * Lists regular-weight font names from the device's system font folder and turns such a name back
 * into a Typeface. GetSystemFonts removes the folder and the regular-file ending from each file
 * name, and TypefaceFromCookbookfont rebuilds the path from the same two constants, so it accepts
 * the names GetSystemFonts returns.
 */
using Android.Graphics;
using GarnoLio.Core.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GarnoLio.Common
{
    public static class FontUtils
    {
        private const string fontSystemFolder = "/system/fonts/";
        private const string regularFontFilenameEnding = "-Regular.ttf";
        private const string NotoFontNameStart = "Noto";
        private const string NotoSerifFontName = "NotoSerif";

        public static List<string> GetSystemFonts() 
        {
            return Directory.GetFiles(fontSystemFolder)
                .Where(f => f.EndsWith(regularFontFilenameEnding))
                .Select(f => f.TrimStart(fontSystemFolder).TrimEnd(regularFontFilenameEnding))
                .Where(f => !f.StartsWith(NotoFontNameStart) || f == NotoSerifFontName)
                .ToList();
        }

        public static Typeface TypefaceFromCookbookfont(string cookbookFont)
        {
            if (!string.IsNullOrEmpty(cookbookFont))
            {
                try
                {
                    var typeface = Typeface.CreateFromFile(fontSystemFolder + cookbookFont + regularFontFilenameEnding);
                    if (typeface != null)
                        return typeface;
                }
                catch { }
            }

            // Reached for an empty name, a load that throws, or a null result.
            return Typeface.Default;
        }
    }
}
