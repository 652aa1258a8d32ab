/*
 * Binds meal records to the generic sync client, sending up to 10000 per request and reading and
 * writing its sync watermark through AppSettings.LastMealSyncMaxLastModified.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using System;

namespace GarnoLio.Core.Sync
{
    public class MealSync : EntitySyncClient<GarnoLio.Core.DataModel.Meal, SyncMeal, MealRepository>
    {
        protected override int RequestBatchSize
        {
            get { return 10000; }
        }

        protected override DateTime LastSyncMaxLastModified
        {
            get { return AppSettings.LastMealSyncMaxLastModified; }
            set { AppSettings.LastMealSyncMaxLastModified = value; }
        }
    }
}
