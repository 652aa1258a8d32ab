using System;
using System.Collections.Generic;

namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// One batch of a device's changes of one entity type, with the device's watermark: the
    /// service answers the items it stored after MaxLastModified.
    /// </summary>
    public class SyncEntityRequest<TSyncEntity> where TSyncEntity : SyncEntityBase
    {
        public DateTime MaxLastModified { get; set; }
        public List<TSyncEntity> SyncEntities { get; set; }
        /// <summary>
        /// Ids of every item the device sends in this sync run, across all its batches.
        /// </summary>
        public List<string> LocalChangesIds { get; set; }
    }
}
