// Stand-in for Xamarin.Android.Net.AndroidClientHandler: the device's HTTP handler is .NET's own.
namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : System.Net.Http.HttpClientHandler
    {
    }
}
