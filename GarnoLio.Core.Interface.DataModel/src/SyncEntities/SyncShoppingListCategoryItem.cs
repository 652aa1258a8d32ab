namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of an item name filed under a shopping list category.
    /// </summary>
    public class SyncShoppingListCategoryItem : SyncEntityBase
    {
        public string Name { get; set; }
        public string ShoppingListCategoryId { get; set; }
        public bool IsUserItem { get; set; }
        public int UsedCount { get; set; }
        public bool IsHidden { get; set; }
    }
}
