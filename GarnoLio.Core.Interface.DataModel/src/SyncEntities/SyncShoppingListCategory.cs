namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a shopping list category.
    /// </summary>
    public class SyncShoppingListCategory : SyncEntityBase
    {
        public string Name { get; set; }
        public int Position { get; set; }
        public bool IsHidden { get; set; }
    }
}
