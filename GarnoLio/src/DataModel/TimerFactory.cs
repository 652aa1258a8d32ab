/*
 * Creates System.Threading.Timer objects for the ITimerFactory interface. Periodic timers use the
 * period as both the first delay and the interval. One-shot timers fire once after the delay. The
 * object-returning overloads hide the timer type, so callers stop those timers through
 * StopPeriodicTimer.
 */
using GarnoLio.Core.ServiceInterface;
using System;
using System.Threading;

namespace GarnoLio.DataModel
{
    public class TimerFactory : ITimerFactory
    {
        public Timer CreatePeriodicTimer(Action<object> handler, object state, TimeSpan period)
        {
            // The first tick comes one full period after creation, not immediately.
            return new Timer(new TimerCallback(handler), state, period, period);
        }

        public Timer CreateTimer(Action<object> handler, object state, TimeSpan delay)
        {
            return new Timer(new TimerCallback(handler), state, delay, TimeSpan.FromMilliseconds(-1)); // -1 means not recurring
        }

        public object CreatePeriodicTimer(Action<object> handler, TimeSpan period)
        {
            return new Timer(new TimerCallback(handler), null, period, period);
        }

        public object CreateTimer(Action<object> handler, TimeSpan delay)
        {
            return new Timer(new TimerCallback(handler), null, delay, TimeSpan.FromMilliseconds(-1)); // -1 means not recurring
        }

        public void StopPeriodicTimer(ref object timer)
        {
            if (timer != null)
            {
                ((Timer)timer).Dispose();
                // Clearing the caller's variable through ref makes a second stop call a no-op,
                // because null is skipped.
                timer = null;
            }
        }
    }
}
