/*
 * Values are stored in one private preferences file, and every set is committed before it returns.
 * A name must be read with the same T it was written with, since the Get methods pick the
 * preference type from T. Enums are stored as ints, and dates are stored as round-trip text
 * through their own pair of methods.
 */
using System;
using System.Globalization;
using Android.Content;
using GarnoLio.Core.ServiceInterface;

namespace GarnoLio.Common
{
    /// <summary>
    /// Android implementation of IAppSettingsUtils over the app's shared preferences. Each value is
    /// kept in the preference type that holds it; a double keeps its round-trip text and a byte array
    /// its base64 text.
    /// </summary>
    public class AppSettingsUtils : IAppSettingsUtils
    {
        private const string PreferencesName = "AppSettings";

        private readonly ISharedPreferences preferences;

        public AppSettingsUtils(Context context)
        {
            preferences = context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        }

        public T GetAppSetting<T>(string name, T defaultValue)
        {
            // Checking Contains first means the zero and null fallbacks passed to the getters
            // below are never returned.
            if (!preferences.Contains(name))
            {
                return defaultValue;
            }

            object value;
            var type = typeof(T);
            if (type == typeof(bool))
            {
                value = preferences.GetBoolean(name, false);
            }
            else if (type == typeof(int))
            {
                value = preferences.GetInt(name, 0);
            }
            else if (type == typeof(long))
            {
                value = preferences.GetLong(name, 0);
            }
            else if (type == typeof(double))
            {
                // The text was written with "R" in the invariant culture, so 0.1 is stored as
                // "0.1" and parses back to the same double in any device locale.
                value = double.Parse(preferences.GetString(name, null), CultureInfo.InvariantCulture);
            }
            else if (type == typeof(byte[]))
            {
                value = Convert.FromBase64String(preferences.GetString(name, null));
            }
            else
            {
                // Any other T is read as a string, so the cast below works only when T is string
                // or object.
                value = preferences.GetString(name, null);
            }

            return (T)value;
        }

        public void SetAppSetting<T>(string name, T value)
        {
            var editor = preferences.Edit();
            // Removing the key makes the next Get return the caller's default.
            if (value == null)
            {
                editor.Remove(name);
            }
            else if (value is bool boolValue)
            {
                editor.PutBoolean(name, boolValue);
            }
            else if (value is int intValue)
            {
                editor.PutInt(name, intValue);
            }
            else if (value is long longValue)
            {
                editor.PutLong(name, longValue);
            }
            else if (value is double doubleValue)
            {
                editor.PutString(name, doubleValue.ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value is byte[] bytes)
            {
                editor.PutString(name, Convert.ToBase64String(bytes));
            }
            else
            {
                // Such values are stored as invariant text, and GetAppSetting reads them back only
                // as a string.
                editor.PutString(name, Convert.ToString(value, CultureInfo.InvariantCulture));
            }

            editor.Commit();
        }

        public T GetEnumAppSetting<T>(string name, T defaultValue)
        {
            if (!preferences.Contains(name))
            {
                return defaultValue;
            }

            var value = preferences.GetInt(name, 0);
            // A non-enum T gets the raw int, so this works only when T is int.
            return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), value) : (T)(object)value;
        }

        public void SetEnumAppSetting<T>(string name, T value)
        {
            // Convert.ToInt32 stores the enum's underlying value, which GetEnumAppSetting turns
            // back with Enum.ToObject.
            preferences.Edit().PutInt(name, Convert.ToInt32(value)).Commit();
        }

        public DateTime GetDateTimeRoundTripAppSetting(string name, DateTime defaultValue)
        {
            var text = preferences.GetString(name, null);

            // No Contains check is needed because a missing name gives null. RoundtripKind
            // restores the Kind that "o" wrote, so a Utc value written with a trailing Z comes
            // back as Utc.
            return text == null ? defaultValue : DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public void SetDateTimeRoundTripAppSetting(string name, DateTime value)
        {
            preferences.Edit().PutString(name, value.ToString("o", CultureInfo.InvariantCulture)).Commit();
        }
    }
}
