namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// One row offered for adding to a shopping list: a recipe heading or one of its ingredients.
    /// </summary>
    public class AddToShoppingListItem
    {
        public AddToShoppingListItemType ItemType { get; set; }
        public string Name { get; set; }
        public string RecipeId { get; set; }
        public bool IsChecked { get; set; }

        public AddToShoppingListItem(AddToShoppingListItemType itemType, string name, string recipeId, bool isChecked)
        {
            ItemType = itemType;
            Name = name;
            RecipeId = recipeId;
            IsChecked = isChecked;
        }
    }
}
