using System;
using System.Globalization;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A platform-free RGB colour; as an int it is 0xRRGGBB.
    /// </summary>
    public class PortableColor
    {
        public int Red { get; }

        public int Green { get; }

        public int Blue { get; }

        public PortableColor(int red, int green, int blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        /// <summary>
        /// From "#RRGGBB" or "RRGGBB"; "#AARRGGBB" drops its alpha.
        /// </summary>
        public PortableColor(string hex)
            : this(ParseHex(hex))
        {
        }

        private PortableColor(int value)
            : this((value >> 16) & 0xFF, (value >> 8) & 0xFF, value & 0xFF)
        {
        }

        public int ToIntValue
        {
            get { return (Red << 16) | (Green << 8) | Blue; }
        }

        public static PortableColor FromIntValue(int value)
        {
            return new PortableColor(value);
        }

        /// <summary>
        /// Moves each channel towards white: factor 0 keeps the colour, 1 gives white.
        /// </summary>
        public static PortableColor TintColour(PortableColor colour, double factor)
        {
            return new PortableColor(
                Tint(colour.Red, factor),
                Tint(colour.Green, factor),
                Tint(colour.Blue, factor));
        }

        private static int Tint(int channel, double factor)
        {
            return (int)Math.Round(channel + (255 - channel) * factor);
        }

        private static int ParseHex(string hex)
        {
            var digits = hex.TrimStart('#');
            var value = int.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return value & 0xFFFFFF;
        }
    }
}
