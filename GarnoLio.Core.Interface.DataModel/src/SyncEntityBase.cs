using System;

namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// Fields every synced entity carries: its id, the soft-delete flag and the time the service
    /// last stored it (null until the service has stored it).
    /// </summary>
    public class SyncEntityBase
    {
        public string Id { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? LastModified { get; set; }
    }
}
