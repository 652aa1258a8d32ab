namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// A row of the shopping list as shown: a group heading or an item line.
    /// </summary>
    public interface IShoppingListDisplayItem
    {
        ShoppingListDisplayType ShoppingListDisplayType { get; }
        string Name { get; set; }
    }
}
