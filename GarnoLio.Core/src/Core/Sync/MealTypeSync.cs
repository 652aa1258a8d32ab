/*
 * Binds meal type records to the generic sync client, sending up to 10000 per request and reading
 * and writing its sync watermark through AppSettings.LastMealTypeSyncMaxLastModified.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using System;

namespace GarnoLio.Core.Sync
{
    public class MealTypeSync : EntitySyncClient<GarnoLio.Core.DataModel.MealType, SyncMealType, MealTypeRepository>
    {
        protected override int RequestBatchSize
        {
            get { return 10000; }
        }

        protected override DateTime LastSyncMaxLastModified
        {
            get { return AppSettings.LastMealTypeSyncMaxLastModified; }
            set { AppSettings.LastMealTypeSyncMaxLastModified = value; }
        }
    }
}
