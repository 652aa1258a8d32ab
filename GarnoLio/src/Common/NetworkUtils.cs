/*
 * Android versions of two core service interfaces. One hands out HTTP handlers built on
 * AndroidClientHandler; the other reports whether the device has a connected network right now.
 * Each read of the handler property creates a new handler, so nothing is shared between callers.
 */
namespace GarnoLio.Common
{
    using System.Net;
    using System.Net.Http;

    using global::Android.App;
    using global::Android.Content;
    using global::Android.Net;
    using GarnoLio.Core.Interface;
    using GarnoLio.Core.ServiceInterface;
    using Xamarin.Android.Net;

    public class HttpClientUtils : IHttpClientUtils
    {
        public HttpClientHandler HttpClientHandlerWithAutomaticDecompression 
        {
            get
            {
                var handler = new AndroidClientHandler();
                // Gzip and deflate decoding are turned on only when the handler reports support
                // for it.
                if (handler.SupportsAutomaticDecompression)
                {
                    handler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                }

                return handler;
            }
        }
    }

    /// <summary>
    /// Provides an interface for retreiving information about network connectivity.
    /// </summary>
    public class NetworkUtils : INetworkUtils
    {
        public bool IsInternetConnectionAvailable()
        {
            var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
            // ActiveNetworkInfo is null when there is no default network. IsConnected shows a live
            // connection, not that the internet can be reached.
            var activeNetworkInfo = connectivityManager.ActiveNetworkInfo;

            if (activeNetworkInfo != null && activeNetworkInfo.IsConnected)
            {
                // Network is available
                return true;
            }

            // Network is not available 
            return false;
        }
    }
}
