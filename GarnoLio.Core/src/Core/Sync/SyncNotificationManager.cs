using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.Sync
{
    /// <summary>
    /// While a page waits for changes made outside the app (shopping lists synced with an
    /// external list such as Alexa), asks the service for shopping list changes every
    /// PollInterval. Start and Stop calls pair up; polling stops when the last waiter stops.
    /// </summary>
    public class SyncNotificationManager
    {
        public static SyncNotificationManager Instance { get; } = new SyncNotificationManager();

        public static TimeSpan PollInterval { get; set; } = TimeSpan.FromSeconds(30);

        private readonly object waitLock = new object();
        private int waitingCount;
        private int externalListWaitingCount;
        private CancellationTokenSource pollCancellation;

        public void StartWaitingForSyncNotification()
        {
            lock (waitLock)
            {
                waitingCount++;
                if (pollCancellation == null)
                {
                    pollCancellation = new CancellationTokenSource();
                    var cancellationToken = pollCancellation.Token;
                    Task.Run(() => Poll(cancellationToken));
                }
            }
        }

        public void StopWaitingForSyncNotification()
        {
            lock (waitLock)
            {
                if (waitingCount > 0)
                {
                    waitingCount--;
                }

                if (waitingCount == 0 && pollCancellation != null)
                {
                    pollCancellation.Cancel();
                    pollCancellation = null;
                }
            }
        }

        /// <summary>
        /// Waits only when a shopping list is synced to an external list.
        /// </summary>
        public void StartWaitingForSyncNotificationIfIsSyncingToExternalLists()
        {
            if (IsSyncingToExternalLists())
            {
                Interlocked.Increment(ref externalListWaitingCount);
                StartWaitingForSyncNotification();
            }
        }

        /// <summary>
        /// Ends a wait that StartWaitingForSyncNotificationIfIsSyncingToExternalLists started.
        /// </summary>
        public void StopWaitingForSyncNotificationIfIfIsSyncingToExternalLists()
        {
            if (Interlocked.Decrement(ref externalListWaitingCount) >= 0)
            {
                StopWaitingForSyncNotification();
            }
            else
            {
                Interlocked.Increment(ref externalListWaitingCount);
            }
        }

        private static bool IsSyncingToExternalLists()
        {
            return new ShoppingListRepository().GetAllExceptDeleted().Any(l => l.IsSyncedToExternalList == true);
        }

        private async Task Poll(CancellationToken cancellationToken)
        {
            try
            {
                while (true)
                {
                    await Task.Delay(PollInterval, cancellationToken);
                    SyncManager.Instance.QueueShoppingListSync(true);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
