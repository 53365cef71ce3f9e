// Stands in for AndroidX.Core.Content.ContextCompat, FileProvider and AndroidX.Core.App.ActivityCompat (Xamarin.AndroidX.Core).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);

        /// <summary>The colour of a colour resource, read from Resources/values/colors.xml ("#RRGGBB" or "#AARRGGBB").</summary>
        public static int GetColor(Context context, int id)
        {
            string name = ResourceIndex.GetName("Color", id);
            string file = ResourceIndex.ValuesFile("colors.xml");
            string value = name == null || file == null ? null
                : XDocument.Load(file).Root.Elements("color").FirstOrDefault(e => (string)e.Attribute("name") == name)?.Value.Trim();
            // Only #RRGGBB and #AARRGGBB match Android here: an @color reference throws, and #RGB
            // or #ARGB get no alpha and no digit doubling.
            if (value == null || !value.StartsWith("#")) throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            uint argb = uint.Parse(value.Substring(1), NumberStyles.HexNumber);
            if (value.Length == 7) argb |= 0xFF000000;
            return unchecked((int)argb);
        }
    }

    /// <summary>Gives content:// URIs for app files; the "root" path of the authority maps the whole file system.</summary>
    public class FileProvider : ContentProvider
    {
        /// <summary>
        /// Never throws; the real FileProvider throws IllegalArgumentException for a file outside
        /// its configured paths.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            string path = file.AbsolutePath.Replace(Path.DirectorySeparatorChar, '/');
            return Android.Net.Uri.Parse("content://" + authority + "/root" + (path.StartsWith("/") ? path : "/" + path));
        }
    }
}

namespace Android.Content
{
    public abstract class ContentProvider : Java.Lang.Object
    {
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }
}
