using System.Collections.Generic;

namespace GarnoLio.Core.DataModel
{

    //========================================================================
    // Class: CookbookColours
    // 
    // A bunch of colour options for the cookbook
    // We need hardcoded options as it can be tricky to create custom colours 
    // when formatting the user's cookbook
    //========================================================================

    public class CookbookColours
    {


        /// <summary>
        /// These defaults are RGB values in 0–255. The secondary text and cover background defaults
        /// match the Dark Blue and Medium Blue entries in the lists below.
        /// </summary>
        public static PortableColor DefaultTextColour = new PortableColor(0, 0, 0);
        public static PortableColor DefaultSecondaryTextColour = new PortableColor(0, 78, 127);
        public static PortableColor DefaultCoverPageBackgroundColour = new PortableColor(0, 118, 186);
        public static PortableColor DefaultCoverPageTextColour = new PortableColor(255, 255, 255);


        // Cover Page Colours
        public static List<PortableColor> CoverPageColours = new List<PortableColor>()
        {
            new PortableColor(255, 255, 255), // White
            new PortableColor(0, 0, 0), // Black
            new PortableColor(94, 94, 94), // Dark Grey
            new PortableColor(146, 146, 146), // Medium Grey
            new PortableColor(213, 213, 213), // Light Grey

            new PortableColor(0, 78, 127), // Dark Blue
            new PortableColor(0, 118, 186), // Medium Blue
            new PortableColor(0, 162, 255), // Blue
            new PortableColor(85, 193, 255), // Light Blue

            new PortableColor(1, 108, 102), // Dark turquoise
            new PortableColor(1, 171, 142), // Medium turquoise
            new PortableColor(22, 232, 207), // Turquoise
            new PortableColor(116, 253, 235), // Light turquoise

            new PortableColor(1, 114, 0), // Dark Green
            new PortableColor(29, 178, 0), // Medium Green
            new PortableColor(98, 216, 54), // Green
            new PortableColor(136, 250, 77), // Light Green

            new PortableColor(241, 114, 0), // Orange
            new PortableColor(254, 174, 1), // Dark Yellow
            new PortableColor(255, 216, 50), // Medium Yellow
            new PortableColor(255, 240, 85), // Yellow

            new PortableColor(182, 23, 1), // Dark Red
            new PortableColor(238, 33, 12), // Medium Red
            new PortableColor(255, 100, 78), // Red
            new PortableColor(254, 150, 141), // Light Red

            new PortableColor(151, 14, 82), // Dark Pink
            new PortableColor(212, 24, 118), // Medium Pink
            new PortableColor(255, 65, 161), // Pink
            new PortableColor(255, 149, 203) // Light Pink
        };


        // Text Colours
        public static List<PortableColor> TextColours = new List<PortableColor>()
        {
            new PortableColor(255, 255, 255), // White
            new PortableColor(0, 0, 0), // Black
            new PortableColor(94, 94, 94), // Dark Grey
            new PortableColor(146, 146, 146), // Medium Grey
            new PortableColor(213, 213, 213), // Light Grey

            new PortableColor(0, 78, 127), // Dark Blue
            new PortableColor(0, 118, 186), // Medium Blue
            new PortableColor(0, 162, 255), // Blue
            new PortableColor(85, 193, 255), // Light Blue

            new PortableColor(1, 108, 102), // Dark turquoise
            new PortableColor(1, 171, 142), // Medium turquoise
            new PortableColor(22, 232, 207), // Turquoise
            new PortableColor(116, 253, 235), // Light turquoise

            new PortableColor(1, 114, 0), // Dark Green
            new PortableColor(29, 178, 0), // Medium Green
            new PortableColor(98, 216, 54), // Green
            new PortableColor(136, 250, 77), // Light Green

            new PortableColor(241, 114, 0), // Orange
            new PortableColor(254, 174, 1), // Dark Yellow
            new PortableColor(255, 216, 50), // Medium Yellow
            new PortableColor(255, 240, 85), // Yellow

            new PortableColor(182, 23, 1), // Dark Red
            new PortableColor(238, 33, 12), // Medium Red
            new PortableColor(255, 100, 78), // Red
            new PortableColor(254, 150, 141), // Light Red

            new PortableColor(151, 14, 82), // Dark Pink
            new PortableColor(212, 24, 118), // Medium Pink
            new PortableColor(255, 65, 161), // Pink
            new PortableColor(255, 149, 203) // Light Pink
        };

        /// <summary>
        /// A value below 1, applied when a fill tint is derived from a colour.
        /// </summary>
        public const double FillColourTintValueAdjustment = 0.93;

        public static PortableColor TextColour(int colour)
        {
            // Any index outside the list falls back to the cookbook default. For example, -1 or 29
            // (with 29 entries, 0 to 28) returns TextColours[Cookbook.DefaultTextColour].
            if (colour < 0 || colour >= TextColours.Count)
            {
                return TextColours[Cookbook.DefaultTextColour];
            }
            return TextColours[colour];
        }

        public static PortableColor SecondaryTextColour(int colour)
        {
            // Same range check as TextColour, but the fallback is the secondary text default.
            if (colour < 0 || colour >= TextColours.Count)
            {
                return TextColours[Cookbook.DefaultSecondaryTextColour];
            }
            return TextColours[colour];
        }
    }
}
