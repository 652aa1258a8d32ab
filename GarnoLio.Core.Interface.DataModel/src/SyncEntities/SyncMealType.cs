namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a meal type: its name, time of day (minutes), colour and whether it is hidden.
    /// </summary>
    public class SyncMealType : SyncEntityBase
    {
        public string Name { get; set; }
        public int MealTime { get; set; }
        public int Colour { get; set; }
        public bool IsHidden { get; set; }
    }
}
