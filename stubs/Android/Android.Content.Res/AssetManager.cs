// Stands in for Android.Content.Res.AssetManager (Mono.Android): reads the app's Assets folder, which the app project copies beside its assembly.
using System;
using System.IO;
using System.Linq;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        /// <summary>The folder that holds the assets; by default "Assets" beside the program.</summary>
        public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");

        public Stream Open(string fileName)
        {
            string path = Path.Combine(RootPath, fileName);
            if (!File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }

        /// <summary>The names in an asset folder; empty when the path is a file or does not exist.</summary>
        public string[] List(string path)
        {
            string dir = Path.Combine(RootPath, path ?? string.Empty);
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.EnumerateFileSystemEntries(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }
}
