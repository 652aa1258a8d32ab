using System;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// The platform's store of settings, each kept under a name; a getter returns defaultValue
    /// when nothing is stored under the name.
    /// </summary>
    public interface IAppSettingsUtils
    {
        T GetAppSetting<T>(string name, T defaultValue);

        void SetAppSetting<T>(string name, T value);

        /// <summary>
        /// Reads an enum stored as its int value.
        /// </summary>
        T GetEnumAppSetting<T>(string name, T defaultValue);

        void SetEnumAppSetting<T>(string name, T value);

        /// <summary>
        /// Reads a DateTime stored in the round-trip ("o") format, so its Kind survives.
        /// </summary>
        DateTime GetDateTimeRoundTripAppSetting(string name, DateTime defaultValue);

        void SetDateTimeRoundTripAppSetting(string name, DateTime value);
    }
}
