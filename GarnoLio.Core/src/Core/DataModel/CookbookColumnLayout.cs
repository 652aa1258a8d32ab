namespace GarnoLio.Core.DataModel
{

    //====================================================================================================================================
    // Class: CookbookColumnLayout
    //
    // This class allows me to send a value and get back a value
    // If I hadn't done it this way, I'd need to pass in a bool to get back
    // another value, which would overwhelm the code. This way is a bit more elegant
    //
    // Used when mapping an image container to the current column layout
    //====================================================================================================================================

    public class CookbookColumnLayout
    {
        /// <summary>
        /// Vertical position once an image container has been fitted to the current column layout.
        /// </summary>
        public double yPos;
        /// <summary>
        /// True when the container does not fit and has to move on to a new page.
        /// </summary>
        public bool needsNewPage;
    }
}
