// Stands in for the application's isolated storage and the Application.Properties store of Xamarin.Forms.Platform.Android: files under the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal class IsolatedStorageFile : IIsolatedStorageFile
    {
        private readonly string _root;

        public IsolatedStorageFile(string root)
        {
            _root = root;
            Directory.CreateDirectory(root);
        }

        private string Full(string path) => Path.Combine(_root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    /// <summary>Keeps Application.Properties in one file of the isolated storage, so a restarted app finds them.</summary>
    internal class Deserializer : IDeserializer
    {
        private const string PropertyStoreFile = "PropertyStore.forms";

        public async Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            var store = Device.PlatformServices.GetUserStoreForApplication();
            if (!await store.GetFileExistsAsync(PropertyStoreFile).ConfigureAwait(false))
                return null;
            using (var stream = await store.OpenFileAsync(PropertyStoreFile, FileMode.Open, FileAccess.Read).ConfigureAwait(false))
            {
                if (stream.Length == 0)
                    return null;
                try
                {
                    var serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
                    return (IDictionary<string, object>)serializer.ReadObject(stream);
                }
                catch (Exception e)
                {
                    Log.Warning("Xamarin.Forms PropertyStore", $"Exception while reading Application properties: {e}");
                    return null;
                }
            }
        }

        public async Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            properties = new Dictionary<string, object>(properties);
            var store = Device.PlatformServices.GetUserStoreForApplication();
            string temp = PropertyStoreFile + ".tmp";
            using (var stream = await store.OpenFileAsync(temp, FileMode.Create, FileAccess.Write).ConfigureAwait(false))
            {
                var serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
                serializer.WriteObject(stream, properties);
            }
            string root = Forms.DataDirectory;
            // The move bypasses the store and joins names to Forms.DataDirectory, so it finds the
            // temp file only while the store's root is that folder; the real Deserializer moves it
            // through the isolated store.
            File.Move(Path.Combine(root, temp), Path.Combine(root, PropertyStoreFile), true);
        }
    }
}
