// Stand-in for Android.Content.IntentSender: a token another app can use to send an intent; only the Play Core binding names it.
namespace Android.Content
{
    /// <summary>
    /// An intent that may be sent later on behalf of the app that made it.
    /// </summary>
    public class IntentSender : Java.Lang.Object
    {
    }
}
