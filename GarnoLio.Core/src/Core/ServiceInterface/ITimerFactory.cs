/*
 * Platform timers that call a handler once after a delay or repeatedly every period; two overloads
 * return a System.Threading.Timer, the other two a plain object.
 */
using System;
using System.Threading;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// Makes one-shot and periodic timers on the platform.
    /// </summary>
    public interface ITimerFactory
    {
        Timer CreatePeriodicTimer(Action<object> handler, object state, TimeSpan period);

        Timer CreateTimer(Action<object> handler, object state, TimeSpan delay);

        object CreatePeriodicTimer(Action<object> handler, TimeSpan period);

        object CreateTimer(Action<object> handler, TimeSpan delay);

        /// <summary>
        /// Takes the timer by ref, so an implementation can also clear the caller's variable.
        /// </summary>
        void StopPeriodicTimer(ref object timer);
    }
}
