using System;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// The running app as the core sees it.
    /// </summary>
    public interface IApplication
    {
        IAppCore AppCore { get; }

        /// <summary>
        /// One of the AppOperatingSystem codes, e.g. AppOperatingSystem.Android.
        /// </summary>
        string AppOperatingSystem { get; }

        Version GetAppVersion();
    }
}
