/*
 * Configures the generic entity sync client for cookbooks: a request batch size of 10, with its
 * last-modified sync mark read from and written to AppSettings.LastMealPlannerSyncMaxLastModified.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using System;

namespace GarnoLio.Core.Sync
{
    public class CookbookSync : EntitySyncClient<Cookbook, SyncCookbook, CookbookRepository>
    {
        protected override int RequestBatchSize => 10;

        protected override DateTime LastSyncMaxLastModified
        {
            get => AppSettings.LastMealPlannerSyncMaxLastModified;
            set => AppSettings.LastMealPlannerSyncMaxLastModified = value;
        }
    }
}
