// Stand-in for Java.Lang.IRunnable and Java.Lang.Runnable of Mono.Android: a Runnable that runs the given action.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    /// <summary>
    /// Runs the action it was made with when Run is called.
    /// </summary>
    public class Runnable : Object, IRunnable
    {
        readonly Action handler;

        public Runnable(Action handler)
        {
            this.handler = handler;
        }

        public virtual void Run()
        {
            handler?.Invoke();
        }
    }
}
