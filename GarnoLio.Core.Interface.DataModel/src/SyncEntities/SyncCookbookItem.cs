namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// One chapter, recipe or text page of a synced cookbook; ItemType holds the enum's int
    /// value. It travels inside its SyncCookbook and has no id of its own.
    /// </summary>
    public class SyncCookbookItem
    {
        public int Position { get; set; }
        public int ItemType { get; set; }
        public string RecipeId { get; set; }
        public string Title { get; set; }
    }
}
