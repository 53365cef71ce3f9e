// Stands in for Xamarin.Essentials' Preferences: the app's settings, kept in preferences.json under the app data folder.
namespace Xamarin.Essentials
{
    /// <summary>
    /// Passes every check, read, write and removal straight to one JsonFileStore that is shared for
    /// the app's lifetime.
    /// </summary>
    public static class Preferences
    {
        private static readonly JsonFileStore Store = new JsonFileStore("preferences.json");

        public static bool ContainsKey(string key) => Store.ContainsKey(key);

        public static string Get(string key, string defaultValue) => Store.Get(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Store.Get(key, defaultValue);

        public static int Get(string key, int defaultValue) => Store.Get(key, defaultValue);

        public static void Set(string key, string value) => Store.Set(key, value);

        public static void Set(string key, bool value) => Store.Set(key, value);

        public static void Set(string key, int value) => Store.Set(key, value);

        public static void Remove(string key) => Store.Remove(key);
    }
}
