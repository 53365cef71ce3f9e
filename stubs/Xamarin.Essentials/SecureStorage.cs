// Stands in for Xamarin.Essentials' SecureStorage: the app's secrets, kept in securestorage.json under the app data folder (this host has no key store).
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly JsonFileStore Store = new JsonFileStore("securestorage.json");

        /// <summary>
        /// Null when the key has no value.
        /// </summary>
        public static Task<string> GetAsync(string key) => Task.FromResult(Store.Get<string>(key, null));

        /// <summary>
        /// A null value removes the key, so it reads back as null.
        /// </summary>
        public static Task SetAsync(string key, string value)
        {
            if (value == null)
                Store.Remove(key);
            else
                Store.Set(key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => Store.Remove(key);

        public static void RemoveAll() => Store.Clear();
    }
}
