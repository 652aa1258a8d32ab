namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of the meal planner: its share id and time zone.
    /// </summary>
    public class SyncMealPlanner : SyncEntityBase
    {
        public string ShareId { get; set; }
        public string TimeZone { get; set; }
    }
}
