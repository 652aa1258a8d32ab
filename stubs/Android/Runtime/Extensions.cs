// Stand-in for Android.Runtime.Extensions of Mono.Android: JavaCast between peer types.
namespace Android.Runtime
{
    public static class Extensions
    {
        /// <summary>
        /// Casts a peer to another peer type; here the managed object itself is the peer, so it is a managed cast that gives null on a mismatch.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return instance as TResult;
        }
    }
}
