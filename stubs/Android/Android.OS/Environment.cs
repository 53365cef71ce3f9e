// Stands in for Android.OS.Environment (Mono.Android): the public shared-storage folders, under the user's home here.
using System.IO;

namespace Android.OS
{
    public static class Environment
    {
        public static string DirectoryDownloads => "Download";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), type);
            return new Java.IO.File(path);
        }
    }
}
