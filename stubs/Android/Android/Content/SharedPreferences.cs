// Stand-in for Android.Content.ISharedPreferences and its editor: named settings kept in a file in the device's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Android.StandIn;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        bool Contains(string key);
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>
    /// One preferences file: lines of kind, key and value, tab-separated, with the value escaped.
    /// </summary>
    internal sealed class SharedPreferences : ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();

        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        SharedPreferences(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var parts = line.Split('\t');
                    if (parts.Length == 3)
                    {
                        values[Unescape(parts[1])] = Parse(parts[0], Unescape(parts[2]));
                    }
                }
            }
        }

        public static SharedPreferences Open(string name)
        {
            var path = Path.Combine(Device.Folder("shared_prefs"), name + ".txt");
            lock (open)
            {
                SharedPreferences preferences;
                if (!open.TryGetValue(path, out preferences))
                {
                    preferences = new SharedPreferences(path);
                    open[path] = preferences;
                }
                return preferences;
            }
        }

        static object Parse(string kind, string text)
        {
            switch (kind)
            {
                case "b": return bool.Parse(text);
                case "i": return int.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                case "l": return long.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                case "f": return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                default: return text;
            }
        }

        static string Kind(object value)
        {
            return value is bool ? "b" : value is int ? "i" : value is long ? "l" : value is float ? "f" : "s";
        }

        static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        static string Unescape(string text)
        {
            var result = new System.Text.StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    result.Append(text[i] == 't' ? '\t' : text[i] == 'r' ? '\r' : text[i] == 'n' ? '\n' : text[i]);
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }

        T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                object value;
                // A stored value of another type gives the default here, where Android throws a
                // ClassCastException.
                return values.TryGetValue(key, out value) && value is T ? (T)value : defValue;
            }
        }

        public bool Contains(string key) { lock (values) { return values.ContainsKey(key); } }
        public string GetString(string key, string defValue) { return Get(key, defValue); }
        public bool GetBoolean(string key, bool defValue) { return Get(key, defValue); }
        public int GetInt(string key, int defValue) { return Get(key, defValue); }
        public long GetLong(string key, long defValue) { return Get(key, defValue); }
        public float GetFloat(string key, float defValue) { return Get(key, defValue); }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        void Write(Dictionary<string, object> changes, bool clear)
        {
            lock (values)
            {
                if (clear)
                {
                    values.Clear();
                }
                foreach (var change in changes)
                {
                    if (change.Value == null)
                    {
                        values.Remove(change.Key);
                    }
                    else
                    {
                        values[change.Key] = change.Value;
                    }
                }
                var lines = new List<string>();
                foreach (var pair in values)
                {
                    var text = Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture);
                    // Values are written as tab-separated text lines, not as the XML file Android
                    // keeps.
                    lines.Add(Kind(pair.Value) + "\t" + Escape(pair.Key) + "\t" + Escape(text));
                }
                File.WriteAllLines(path, lines);
            }
        }

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;

            public Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutInt(string key, int value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutLong(string key, long value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutFloat(string key, float value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor Remove(string key) { changes[key] = null; return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }

            public bool Commit()
            {
                owner.Write(changes, clear);
                // Commit returns true or throws from the file write, where Android returns false
                // when the write fails.
                return true;
            }

            public void Apply()
            {
                // Apply writes the file at once, as Commit does; Android updates memory at once
                // and writes the file in the background.
                Commit();
            }
        }
    }
}
