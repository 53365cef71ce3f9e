// Stands in for the device's key-value storage: one JSON file under the app data folder, read once and written at each change, so a restarted app finds its values.
using System.IO;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    internal class JsonFileStore
    {
        private readonly string _path;
        private readonly object _lock = new object();
        private JObject _values;

        public JsonFileStore(string fileName)
        {
            _path = Path.Combine(AppData.Directory, fileName);
        }

        public bool ContainsKey(string key)
        {
            lock (_lock)
                return Values.ContainsKey(key);
        }

        /// <summary>
        /// The stored value as T, or defaultValue when the key has none.
        /// </summary>
        public T Get<T>(string key, T defaultValue)
        {
            lock (_lock)
                return Values.TryGetValue(key, out var token) ? token.ToObject<T>() : defaultValue;
        }

        public void Set(string key, JToken value)
        {
            lock (_lock)
            {
                Values[key] = value;
                Save();
            }
        }

        public bool Remove(string key)
        {
            lock (_lock)
            {
                if (!Values.Remove(key))
                    return false;
                Save();
                return true;
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                Values.RemoveAll();
                Save();
            }
        }

        private JObject Values => _values ?? (_values = File.Exists(_path) ? JObject.Parse(File.ReadAllText(_path)) : new JObject());

        /// <summary>
        /// Written to a new file that then takes the old one's place, so a crash never leaves half a file.
        /// </summary>
        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            var newPath = _path + ".new";
            File.WriteAllText(newPath, _values.ToString());
            if (File.Exists(_path))
                File.Replace(newPath, _path, null);
            else
                File.Move(newPath, _path);
        }
    }
}
