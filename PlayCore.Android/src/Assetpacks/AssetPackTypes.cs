using Android.Runtime;

namespace Com.Google.Android.Play.Core.Assetpacks
{
    /// <summary>
    /// Listener for the state of asset pack downloads.
    /// </summary>
    [Register("com/google/android/play/core/assetpacks/AssetPackStateUpdateListener", "", "Com.Google.Android.Play.Core.Assetpacks.IAssetPackStateUpdateListenerInvoker")]
    public interface IAssetPackStateUpdateListener : global::Com.Google.Android.Play.Core.Listener.IStateUpdatedListener
    {
    }

    /// <summary>
    /// Where an asset pack is stored on the device.
    /// </summary>
    [Register("com/google/android/play/core/assetpacks/AssetPackLocation", DoNotGenerateAcw = true)]
    public class AssetPackLocation : global::Java.Lang.Object
    {
    }

    /// <summary>
    /// Where one asset of a pack is stored.
    /// </summary>
    [Register("com/google/android/play/core/assetpacks/AssetLocation", DoNotGenerateAcw = true)]
    public class AssetLocation : global::Java.Lang.Object
    {
    }

    /// <summary>
    /// The states of a set of asset packs.
    /// </summary>
    [Register("com/google/android/play/core/assetpacks/AssetPackStates", DoNotGenerateAcw = true)]
    public class AssetPackStates : global::Java.Lang.Object
    {
    }
}
