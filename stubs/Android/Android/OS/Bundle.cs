// Stand-in for Android.OS.Bundle and Android.OS.BaseBundle: a map of keyed values (extras, arguments, saved state).
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// Keyed values of any type; a missing key gives the type's default or the given one.
    /// </summary>
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            if (other != null)
            {
                foreach (var pair in other.Values)
                {
                    Values[pair.Key] = pair.Value;
                }
            }
        }

        public bool ContainsKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public void Remove(string key)
        {
            Values.Remove(key);
        }

        internal T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public void PutString(string key, string value) { Values[key] = value; }
        public void PutBoolean(string key, bool value) { Values[key] = value; }
        public void PutInt(string key, int value) { Values[key] = value; }
        public void PutLong(string key, long value) { Values[key] = value; }
        public void PutDouble(string key, double value) { Values[key] = value; }
        public void PutByteArray(string key, byte[] value) { Values[key] = value; }
        public void PutStringArray(string key, string[] value) { Values[key] = value; }
        public void PutParcelableArrayList(string key, IList<IParcelable> value) { Values[key] = value; }

        public string GetString(string key) { return Get<string>(key, null); }
        public string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public bool GetBoolean(string key) { return Get(key, false); }
        public bool GetBoolean(string key, bool defaultValue) { return Get(key, defaultValue); }
        public int GetInt(string key) { return Get(key, 0); }
        public int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public long GetLong(string key) { return Get(key, 0L); }
        public double GetDouble(string key) { return Get(key, 0.0); }
        public byte[] GetByteArray(string key) { return Get<byte[]>(key, null); }
        public string[] GetStringArray(string key) { return Get<string[]>(key, null); }
        public IList<IParcelable> GetParcelableArrayList(string key) { return Get<IList<IParcelable>>(key, null); }
    }
}
