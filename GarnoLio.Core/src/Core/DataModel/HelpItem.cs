namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// One entry in the help list, either a group heading or a detailed item.
    /// </summary>
    public class HelpItem
    {
        /// <summary>
        /// Whether this item is a group heading or an item of detailed help
        /// </summary>
        public HelpItemType HelpItemType { get; set; }

        /// <summary>
        /// The short title of the item
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The longer text of the help
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// A title alone makes a group heading; Description stays null.
        /// </summary>
        public HelpItem(string title)
        {
            HelpItemType = HelpItemType.Group;
            Title = title;
        }

        /// <summary>
        /// Title with description makes a detailed help item.
        /// </summary>
        public HelpItem(string title, string description)
        {
            HelpItemType = HelpItemType.Item;
            Title = title;
            Description = description;
        }
    }
}
