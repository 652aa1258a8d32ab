/*
 * Configures the generic entity sync client for collections: a request batch size of 10000, with
 * its last-modified sync mark kept in the AppSettings.LastCollectionSyncMaxLastModified setting.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel.SyncEntities;
using System;

namespace GarnoLio.Core.Sync
{
    public class CollectionSync : EntitySyncClient<Collection, SyncCollection, CollectionRepository>
    {
        protected override int RequestBatchSize => 10000;

        protected override DateTime LastSyncMaxLastModified
        {
            get => AppSettings.LastCollectionSyncMaxLastModified;
            set => AppSettings.LastCollectionSyncMaxLastModified = value;
        }
    }
}
