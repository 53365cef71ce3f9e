// Stands in for Android.OS.BaseBundle, Bundle and PersistableBundle (Mono.Android): key/value maps.
using System.Collections.Generic;

namespace Android.OS
{
    public abstract class BaseBundle : Java.Lang.Object
    {
        /// <summary>
        /// A null key throws ArgumentNullException in this dictionary, whereas Android's Bundle is
        /// backed by an ArrayMap, which accepts null as a key.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public ICollection<string> KeySet() => _values.Keys;

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public void PutInt(string key, int value) => _values[key] = value;

        public int GetInt(string key) => GetInt(key, 0);

        public int GetInt(string key, int defaultValue) => _values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public bool GetBoolean(string key, bool defaultValue = false) => _values.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var v) ? v as string : null;

        internal object Get(string key) => _values.TryGetValue(key, out var v) ? v : null;
    }

    public sealed class Bundle : BaseBundle
    {
    }

    public sealed class PersistableBundle : BaseBundle
    {
    }
}
