namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Represents an item listed on the Table of Contents in a cookbook.  Either a recipe or a chapter.
    /// </summary>
    public class CookbookTableOfContentsItem
    {
        /// <summary>
        /// True for a chapter heading, false for a recipe entry.
        /// </summary>
        public bool IsChapter { get; set; }
        public string Title { get; set; }
        public int PageNumber { get; set; }
    }
}
