namespace GarnoLio.Core.Interface.DataModel.SyncEntities
{
    /// <summary>
    /// The synced form of a course.
    /// </summary>
    public class SyncCourse : SyncEntityBase
    {
        public string Name { get; set; }
    }
}
