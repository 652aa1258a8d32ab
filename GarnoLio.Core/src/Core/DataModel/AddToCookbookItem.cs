namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// One row of the list of recipes to add to a cookbook: a chapter heading or a recipe.
    /// </summary>
    public class AddToCookbookItem
    {
        public AddToCookbookItemType ItemType { get; set; }
        public string Title { get; set; }
        public string RecipeId { get; set; }

        /// <summary>
        /// True when the recipe row sits under a chapter heading of the grouped list.
        /// </summary>
        public bool IsInChapter { get; set; }

        public static AddToCookbookItem CreateChapterCookbookItem(string title)
        {
            return new AddToCookbookItem { ItemType = AddToCookbookItemType.Chapter, Title = title };
        }

        public static AddToCookbookItem CreateRecipeCookbookItem(Recipe recipe, bool isInChapter)
        {
            return new AddToCookbookItem { ItemType = AddToCookbookItemType.Recipe, Title = recipe.Title, RecipeId = recipe.Id, IsInChapter = isInChapter };
        }
    }
}
