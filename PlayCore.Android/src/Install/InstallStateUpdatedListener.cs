using Android.Runtime;

namespace Com.Google.Android.Play.Core.Install
{
    /// <summary>
    /// Listener for the state of an app update install.
    /// </summary>
    [Register("com/google/android/play/core/install/InstallStateUpdatedListener", "", "Com.Google.Android.Play.Core.Install.IInstallStateUpdatedListenerInvoker")]
    public interface IInstallStateUpdatedListener : global::Com.Google.Android.Play.Core.Listener.IStateUpdatedListener
    {
    }
}
