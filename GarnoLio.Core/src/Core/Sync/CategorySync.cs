/*
 * Configures the generic entity sync client for categories: a request batch size of 10000, with
 * its last-modified sync mark read from and written to
 * AppSettings.LastCategorySyncMaxLastModified.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using System;

namespace GarnoLio.Core.Sync
{
    public class CategorySync : EntitySyncClient<Category, SyncCategory, CategoryRepository>
    {
        protected override int RequestBatchSize => 10000;

        protected override DateTime LastSyncMaxLastModified
        {
            get => AppSettings.LastCategorySyncMaxLastModified;
            set => AppSettings.LastCategorySyncMaxLastModified = value;
        }
    }
}
