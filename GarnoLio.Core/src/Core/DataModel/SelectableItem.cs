namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A name the user can pick in a list of tags, and whether it is picked.
    /// </summary>
    public class SelectableItem
    {
        public string Item { get; set; }

        public bool IsSelected { get; set; }
    }
}
