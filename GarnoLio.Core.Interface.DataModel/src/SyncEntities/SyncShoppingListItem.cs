using System;

namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a shopping list item.
    /// </summary>
    public class SyncShoppingListItem : SyncEntityBase
    {
        public string ShoppingListId { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }
        public bool IsChecked { get; set; }
        public DateTime? CheckedDate { get; set; }
        public string RecipeId { get; set; }
    }
}
