namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a recipe collection.
    /// </summary>
    public class SyncCollection : SyncEntityBase
    {
        public string Name { get; set; }
    }
}
