namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A choice of how search words match: Description is the short text shown in a filter,
    /// SelectableDescription the text offered in the picker.
    /// </summary>
    public class SelectableSearchWordMatch
    {
        public SearchWordMatch SearchWordMatch { get; set; }
        public string Description { get; set; }
        public string SelectableDescription { get; set; }
    }
}
