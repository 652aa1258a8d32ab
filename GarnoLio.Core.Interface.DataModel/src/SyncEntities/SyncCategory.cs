namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a recipe category.
    /// </summary>
    public class SyncCategory : SyncEntityBase
    {
        public string Name { get; set; }
    }
}
