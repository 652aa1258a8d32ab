/*
 * A manifest-registered receiver for connectivity-change broadcasts. It notifies the app only when
 * a connection is available and ignores losses. Availability is checked through NetworkUtils, not
 * read from the intent.
 */
namespace GarnoLio.Common
{
    using global::Android.App;
    using global::Android.Content;

    using GarnoLio.Core.ServiceInterface;

    [BroadcastReceiver(Exported = true)]
    [IntentFilter(new[] { global::Android.Net.ConnectivityManager.ConnectivityAction })]

    public class NetworkConnectionBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var networkUtils = new NetworkUtils();
            if (networkUtils.IsInternetConnectionAvailable())
            {
                App.Current.OnNetworkInformation_NetworkStatusChanged();
            }
        }
    }
}
