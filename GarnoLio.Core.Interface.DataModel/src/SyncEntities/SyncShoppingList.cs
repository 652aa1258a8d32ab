namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a shopping list; ExternalListType holds the enum's int value.
    /// </summary>
    public class SyncShoppingList : SyncEntityBase
    {
        public string Name { get; set; }
        public int Position { get; set; }
        public int? ExternalListType { get; set; }
        public bool? IsSyncedToExternalList { get; set; }
    }
}
