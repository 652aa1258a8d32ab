/*
 * Holds a primary and a secondary colour, each built by PortableColor from the hex string passed
 * in.
 */
namespace GarnoLio.Core.DataModel
{
    public class ColourTheme
    {
        public PortableColor PrimaryColour { get; set; }

        public PortableColor SecondaryColour { get; set; }

        public ColourTheme(string primaryColourHex, string secondaryColourHex)
        {
            PrimaryColour = new PortableColor(primaryColourHex);

            SecondaryColour = new PortableColor(secondaryColourHex);
        }
    }
}
