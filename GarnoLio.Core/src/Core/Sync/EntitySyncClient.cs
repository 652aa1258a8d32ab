/*
 * Drives the two-way sync of one entity type with the server. The constructor takes a snapshot of
 * the local records to send. Each round then calls GetRequest to page that snapshot into a batch
 * and ProcessResponse to apply the server's reply. The caller repeats rounds while ProcessResponse
 * returns true, and calls PostProcess once at the end. The snapshot, the processed count and the
 * changesFound flag carry over between rounds, so an instance holds the state of a single sync
 * run.
 */
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.Sync
{
    public abstract class EntitySyncClient<TEntity, TSyncEntity, TRepository>
        where TEntity : EntityBase<TEntity, TRepository>, new()
        where TSyncEntity : SyncEntityBase, new()
        where TRepository : RepositoryBase<TEntity, TRepository>, new()
    {
        /// <summary>
        /// Set by ProcessResponse for each server item outside the local change snapshot, even when
        /// a dirty local copy stopped it from being applied; PostProcess returns it.
        /// </summary>
        private bool changesFound;
        private TRepository repository;

        /// <summary>
        /// Snapshot taken at construction. Its VersionNo values are later compared with fresh reads
        /// to detect edits made while the sync was running.
        /// </summary>
        private List<TEntity> localChanges;
        /// <summary>
        /// Ids of the whole snapshot. They are sent with every request, not just the current batch,
        /// and server items with these ids are skipped.
        /// </summary>
        private List<string> localChangesIds;
        /// <summary>
        /// Number of snapshot entries already put into requests; for example, 250 changes with a
        /// batch size of 100 move it to 100, 200, then 250.
        /// </summary>
        private int localChangesProcessed;

        // Maximum number of records included in each request.
        protected abstract int RequestBatchSize { get; }

        /// <summary>
        /// Watermark sent as the request's MaxLastModified. When it equals
        /// SyncRequest.MinLastSyncMaxLastModified, the constructor queues the GetAllForSync set
        /// instead of only dirty records.
        /// </summary>
        protected abstract DateTime LastSyncMaxLastModified { get; set; }

        public EntitySyncClient()
        {
            changesFound = false;
            repository = new TRepository();

            // Queue local changes to be sent to server.
            bool entitySyncNeeded = LastSyncMaxLastModified == SyncRequest.MinLastSyncMaxLastModified;
            localChanges = entitySyncNeeded ? repository.GetAllForSync() : repository.GetAllDirty();
            localChangesIds = localChanges.Select(r => r.Id).ToList();
            localChangesProcessed = 0;
        }

        // Returns batch of sync requests.
        public SyncEntityRequest<TSyncEntity> GetRequest(CancellationToken cancellationToken)
        {
            var entityRequest = new SyncEntityRequest<TSyncEntity>();
            entityRequest.MaxLastModified = LastSyncMaxLastModified;
            entityRequest.SyncEntities = new List<TSyncEntity>();
            entityRequest.LocalChangesIds = localChangesIds;

            // Process a batch of local changes.
            foreach (var localChange in localChanges.Skip(localChangesProcessed).Take(this.RequestBatchSize))
            {
                // Each record is re-read so the sent copy carries its current values, while the
                // snapshot keeps the version used later to detect edits.
                var localItem = repository.GetById(localChange.Id);
                var entity = new TSyncEntity();                
                localItem.CopyToSyncEntity(entity);
                entityRequest.SyncEntities.Add(entity);
            }

            // Next request will request next batch.
            localChangesProcessed += entityRequest.SyncEntities.Count();

            return entityRequest;
        }

        // Returns true if there are more items to sync.
        public async Task<bool> ProcessResponse(SyncEntityResponse<TSyncEntity> syncResponse, CancellationToken cancellationToken)
        {
            // Process local items updated on the server.
            foreach (var updatedLocalItem in syncResponse.UpdatedLocalItems)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var currentLocalVersion = repository.GetById(updatedLocalItem.Id);

                if (currentLocalVersion != null)
                {
                    currentLocalVersion.LastModified = updatedLocalItem.LastModified;

                    // Check version number still matches after sync to ensure no subsequent changes.
                    var localVersionVersionNo = localChanges.First(r => r.Id == updatedLocalItem.Id).VersionNo;
                    // A matching VersionNo means the record was not edited after the snapshot: a
                    // deleted record is removed from the repository and any other record loses its
                    // dirty flag. On a mismatch the record stays dirty but still takes the
                    // server's LastModified.
                    if (currentLocalVersion.VersionNo == localVersionVersionNo)
                    {
                        if (currentLocalVersion.IsDeleted)
                        {
                            repository.Delete(currentLocalVersion);
                            continue;
                        }
                        else
                        {
                            currentLocalVersion.IsDirty = false;
                        }
                    }

                    repository.Amend(currentLocalVersion);
                }
            }

            // Process server changes - just reflect them into the local database, bypassing the normal repository procedures.
            foreach (var updatedServerItem in syncResponse.UpdatedServerItems)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Server items whose ids are in the local change snapshot are skipped, so those
                // records keep their local values.
                if (!localChangesIds.Exists(id => id == updatedServerItem.Id))
                {
                    var latestServerItem = repository.GetById(updatedServerItem.Id);
                    // A record that is dirty locally is not overwritten either, yet changesFound
                    // is still set for it below.
                    if (latestServerItem == null || !latestServerItem.IsDirty)
                    {
                        // A server deletion of a record absent locally needs no action; a record
                        // new to this device is created empty and filled from the server copy.
                        if (updatedServerItem.IsDeleted)
                        {
                            if (latestServerItem != null)
                            {
                                latestServerItem.IsDeleted = true;
                                await latestServerItem.DeleteFromSync();
                            }
                        }
                        else
                        {
                            if (latestServerItem == null)
                            {
                                latestServerItem = new TEntity();
                            }

                            latestServerItem.CopyFromSyncEntity(updatedServerItem);
                            await latestServerItem.InsertOrUpdateFromSync();                            
                        }
                    }
                    this.changesFound = true;
                }
            }

            // Store last modified time to be used by next request.
            if (syncResponse.UpdatedServerItems.Count > 0)
            {
                // Takes the newest timestamp in this response, so items at 10:00 and 10:05 store
                // 10:05, and the next GetRequest asks from there.
                this.LastSyncMaxLastModified = syncResponse.UpdatedServerItems.Max(r => r.LastModified.Value);
            }

            // True while snapshot entries remain unsent or the server reports more items pending;
            // for example, 250 changes with a batch of 100 return true after rounds one and two.
            return localChangesProcessed < localChanges.Count || syncResponse.HasMoreUpdatedServerItems;
        }

        /// <summary>
        /// Replaces the per-round watermark with the response's MaxLastModified and reports whether
        /// any server change arrived during the run.
        /// </summary>
        public bool PostProcess(SyncEntityResponse<TSyncEntity> syncResponse)
        {
            // Finally, update last modified
            this.LastSyncMaxLastModified = syncResponse.MaxLastModified;
            return changesFound;
        }
    }
}
