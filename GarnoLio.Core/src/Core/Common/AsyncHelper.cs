/*
 * Blocks the caller until an async delegate completes, starting it on the thread pool through one
 * shared factory with the default scheduler and no cancellation, then unwrapping the nested task
 * and waiting on it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.Common
{
    public static class AsyncHelper
    {
        private static readonly TaskFactory _myTaskFactory = new
          TaskFactory(CancellationToken.None,
                      TaskCreationOptions.None,
                      TaskContinuationOptions.None,
                      TaskScheduler.Default);

        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            // GetResult rethrows the delegate's own exception rather than an AggregateException.
            return AsyncHelper._myTaskFactory
              .StartNew(func)
              .Unwrap()
              .GetAwaiter()
              .GetResult();
        }

        public static void RunSync(Func<Task> func)
        {
            AsyncHelper._myTaskFactory
              .StartNew(func)
              .Unwrap()
              .GetAwaiter()
              .GetResult();
        }
    }
}
