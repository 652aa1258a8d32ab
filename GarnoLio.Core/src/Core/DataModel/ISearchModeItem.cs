namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A search mode offered for a course, category or collection filter.
    /// </summary>
    public interface ISearchModeItem
    {
        MultipleValueSearchMode Value { get; set; }
        string Description { get; set; }
    }
}
