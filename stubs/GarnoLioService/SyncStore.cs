// Part of the stand-in for the GarnoLio web service: the sync of each entity type per account.
using GarnoLio.Core.Interface.DataModel;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLioService
{
    /// <summary>
    /// Stores the items a device sends, stamping each with a new LastModified, and answers the
    /// items stored after the device's watermark, oldest first, at most BatchSize per answer.
    /// The last writer wins; a deletion is kept as an item with IsDeleted set, so other devices
    /// learn of it.
    /// </summary>
    public class SyncStore
    {
        private readonly int batchSize;

        public SyncStore(int batchSize)
        {
            this.batchSize = batchSize;
        }

        /// <summary>
        /// Last stamp handed out; every new stamp is later than it.
        /// </summary>
        public DateTime LastStamp { get; set; }

        /// <summary>
        /// Answers each entity request of the SyncRequest in the matching property of the
        /// SyncResponse (RecipeSyncEntityRequest to RecipeSyncEntityResponse, and so on).
        /// </summary>
        public SyncResponse Sync(Account account, SyncRequest request)
        {
            var response = new SyncResponse();
            foreach (var requestProperty in typeof(SyncRequest).GetProperties())
            {
                var entityRequest = requestProperty.GetValue(request);
                if (entityRequest == null)
                {
                    continue;
                }

                var entityType = requestProperty.PropertyType.GetGenericArguments()[0];
                var method = typeof(SyncStore).GetMethod(nameof(SyncEntities)).MakeGenericMethod(entityType);
                var entityResponse = method.Invoke(this, new[] { account, entityRequest });
                var responseName = requestProperty.Name.Substring(0, requestProperty.Name.Length - "Request".Length) + "Response";
                typeof(SyncResponse).GetProperty(responseName).SetValue(response, entityResponse);
            }

            return response;
        }

        public SyncEntityResponse<T> SyncEntities<T>(Account account, SyncEntityRequest<T> request) where T : SyncEntityBase, new()
        {
            if (!account.Entities.TryGetValue(typeof(T).Name, out var items))
            {
                account.Entities[typeof(T).Name] = items = new Dictionary<string, JObject>();
            }

            var response = new SyncEntityResponse<T>();
            foreach (var entity in request.SyncEntities ?? new List<T>())
            {
                entity.LastModified = NextStamp();
                items[entity.Id] = JObject.FromObject(entity);
                // The device needs only the new stamp of what it sent.
                response.UpdatedLocalItems.Add(new T { Id = entity.Id, IsDeleted = entity.IsDeleted, LastModified = entity.LastModified });
            }

            // Items the device sends in this run are left out: it has them already.
            var watermark = request.MaxLastModified.Ticks;
            var localChangesIds = new HashSet<string>(request.LocalChangesIds ?? new List<string>());
            var changed = items.Values
                .Select(i => (Item: i, LastModified: i.Value<DateTime>(nameof(SyncEntityBase.LastModified))))
                .Where(i => i.LastModified.Ticks > watermark)
                .OrderBy(i => i.LastModified.Ticks)
                .ToList();
            var toSend = changed.Where(i => !localChangesIds.Contains(i.Item.Value<string>(nameof(SyncEntityBase.Id)))).ToList();

            response.UpdatedServerItems = toSend.Take(batchSize).Select(i => i.Item.ToObject<T>()).ToList();
            response.HasMoreUpdatedServerItems = toSend.Count > batchSize;
            // The watermark to keep: the last item sent when more wait, else the newest stored.
            response.MaxLastModified = response.HasMoreUpdatedServerItems
                ? response.UpdatedServerItems.Last().LastModified.Value
                : changed.Select(i => i.LastModified).DefaultIfEmpty(request.MaxLastModified).Last();
            return response;
        }

        private DateTime NextStamp()
        {
            var now = DateTime.UtcNow;
            LastStamp = now > LastStamp ? now : LastStamp.AddTicks(1);
            return LastStamp;
        }
    }
}
