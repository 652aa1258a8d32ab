// Stand-in for Android.App.Application: the app's process-wide context.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    /// <summary>
    /// The app's application object; Context is the one the device created.
    /// </summary>
    public class Application : Context
    {
        public Application()
        {
            Current = this;
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Current = this;
        }

        internal static Application Current { get; set; }

        public static Context Context
        {
            get { return Current; }
        }

        public virtual void OnCreate()
        {
        }

        public override Context ApplicationContext
        {
            get { return this; }
        }
    }
}
