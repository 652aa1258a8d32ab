using System;
using System.Collections.Generic;

namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// The service's answer for one entity type: the sent items as stored (with their new
    /// LastModified), the items stored since the watermark, whether more of those wait for the
    /// next request, and the watermark to keep.
    /// </summary>
    public class SyncEntityResponse<TSyncEntity> where TSyncEntity : SyncEntityBase
    {
        public List<TSyncEntity> UpdatedLocalItems { get; set; } = new List<TSyncEntity>();
        public List<TSyncEntity> UpdatedServerItems { get; set; } = new List<TSyncEntity>();
        public bool HasMoreUpdatedServerItems { get; set; }
        public DateTime MaxLastModified { get; set; }
    }
}
