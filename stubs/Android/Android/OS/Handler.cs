// Stand-in for Android.OS.Looper and Android.OS.Handler: the UI thread's message queue, run in order by the host.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    /// <summary>
    /// The queue of work for one thread. The main looper belongs to the thread that called PrepareMainLooper
    /// (the host's UI thread); it also serves as that thread's SynchronizationContext, so awaits return to it.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        static Looper mainLooper;

        readonly object gate = new object();
        readonly List<Tuple<DateTime, long, Action>> queue = new List<Tuple<DateTime, long, Action>>();
        long sequence;

        internal Thread Thread { get; private set; }

        public static Looper MainLooper
        {
            get
            {
                if (mainLooper == null)
                {
                    PrepareMainLooper();
                }
                return mainLooper;
            }
        }

        /// <summary>
        /// Makes the calling thread the UI thread.
        /// </summary>
        public static void PrepareMainLooper()
        {
            mainLooper = new Looper { Thread = Thread.CurrentThread };
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(mainLooper));
        }

        public bool IsCurrentThread
        {
            get { return Thread == Thread.CurrentThread; }
        }

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (gate)
            {
                queue.Add(Tuple.Create(DateTime.UtcNow.AddMilliseconds(delayMillis), sequence++, action));
                Monitor.PulseAll(gate);
            }
        }

        internal void Remove(Action action)
        {
            lock (gate)
            {
                queue.RemoveAll(item => item.Item3 == action);
            }
        }

        /// <summary>
        /// Runs the queued work in order (delayed work when due) on the calling thread, until nothing has
        /// been queued or become due for quietMilliseconds.
        /// </summary>
        public void RunUntilIdle(int quietMilliseconds)
        {
            while (true)
            {
                Action next = null;
                lock (gate)
                {
                    var waitUntil = DateTime.UtcNow.AddMilliseconds(quietMilliseconds);
                    while (next == null)
                    {
                        Tuple<DateTime, long, Action> first = null;
                        foreach (var item in queue)
                        {
                            if (first == null || item.Item1 < first.Item1 || (item.Item1 == first.Item1 && item.Item2 < first.Item2))
                            {
                                first = item;
                            }
                        }
                        var now = DateTime.UtcNow;
                        if (first != null && first.Item1 <= now)
                        {
                            queue.Remove(first);
                            next = first.Item3;
                            break;
                        }
                        var until = first != null && first.Item1 < waitUntil ? first.Item1 : waitUntil;
                        if (until <= now)
                        {
                            return;
                        }
                        Monitor.Wait(gate, until - now);
                    }
                }
                next();
            }
        }
    }

    /// <summary>
    /// Posts awaited continuations to a looper.
    /// </summary>
    internal sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper looper;

        public LooperSynchronizationContext(Looper looper)
        {
            this.looper = looper;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            looper.Enqueue(() => d(state), 0);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (looper.IsCurrentThread)
            {
                d(state);
            }
            else
            {
                using (var done = new ManualResetEventSlim())
                {
                    looper.Enqueue(() => { try { d(state); } finally { done.Set(); } }, 0);
                    done.Wait();
                }
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    /// <summary>
    /// Posts work to a looper (the main one by default), to run in order.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        public Handler()
            : this(Looper.MainLooper)
        {
        }

        public Handler(Looper looper)
        {
            this.looper = looper ?? Looper.MainLooper;
        }

        public Looper Looper
        {
            get { return looper; }
        }

        public bool Post(Action action)
        {
            looper.Enqueue(action, 0);
            return true;
        }

        public bool Post(Java.Lang.IRunnable runnable)
        {
            return Post(runnable.Run);
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            looper.Enqueue(action, delayMillis);
            return true;
        }

    }
}
