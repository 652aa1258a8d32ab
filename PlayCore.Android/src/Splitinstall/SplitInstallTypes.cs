using Android.Runtime;

namespace Com.Google.Android.Play.Core.Splitinstall
{
    /// <summary>
    /// Listener for the state of split install sessions.
    /// </summary>
    [Register("com/google/android/play/core/splitinstall/SplitInstallStateUpdatedListener", "", "Com.Google.Android.Play.Core.Splitinstall.ISplitInstallStateUpdatedListenerInvoker")]
    public interface ISplitInstallStateUpdatedListener : global::Com.Google.Android.Play.Core.Listener.IStateUpdatedListener
    {
    }

    /// <summary>
    /// The state of one split install session.
    /// </summary>
    [Register("com/google/android/play/core/splitinstall/SplitInstallSessionState", DoNotGenerateAcw = true)]
    public class SplitInstallSessionState : global::Java.Lang.Object
    {
    }
}
