// Stand-in for Android.Runtime.JavaList<T> and JavaSet<T> of Mono.Android: the conversions between .NET collections and Java handles.
using System.Collections.Generic;

namespace Android.Runtime
{
    /// <summary>
    /// A Java list; with no Java VM a list has no handle and a handle gives no list.
    /// </summary>
    public class JavaList<T> : Java.Lang.Object
    {
        public static System.IntPtr ToLocalJniHandle(IList<T> items)
        {
            return (items as IJavaObject)?.Handle ?? System.IntPtr.Zero;
        }

        public static IList<T> FromJniHandle(System.IntPtr handle, JniHandleOwnership transfer)
        {
            return null;
        }
    }

    /// <summary>
    /// A Java set; with no Java VM a set has no handle and a handle gives no set.
    /// </summary>
    public class JavaSet<T> : Java.Lang.Object
    {
        public static System.IntPtr ToLocalJniHandle(ICollection<T> items)
        {
            return (items as IJavaObject)?.Handle ?? System.IntPtr.Zero;
        }

        public static ICollection<T> FromJniHandle(System.IntPtr handle, JniHandleOwnership transfer)
        {
            return null;
        }
    }
}
