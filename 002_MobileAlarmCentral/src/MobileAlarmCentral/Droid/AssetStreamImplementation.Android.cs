/*
 * Exposes files packaged in the Android assets folder to shared Xamarin.Forms code through the
 * IAssetStream dependency, opening each one by name from the application context.
 */
using System.IO;
using Android.App;
using MobileAlarmCentral.Droid;
using Xamarin.Forms;
using Application = Android.App.Application;

[assembly: Dependency(typeof(AssetStreamImplementation))]
namespace MobileAlarmCentral.Droid
{
    public class AssetStreamImplementation: IAssetStream
    {
        public Stream GetAssetStream(string fileName)
        {
            return Application.Context.Assets.Open(fileName);
        }

        public string ReadToEnd(string fileName)
        {
            // Disposing the reader also closes the asset stream it wraps, whereas a stream from
            // GetAssetStream stays open until its caller closes it.
            using (var stream = new StreamReader(Application.Context.Assets.Open(fileName)))
            {
                return stream.ReadToEnd();
            }
        }

        public bool IsFileExists(string fileName)
        {
            // True only when the name appears in the listing of its parent folder.
            var list = Application.Context.Assets.List(Path.GetDirectoryName(fileName) ?? string.Empty);
            return System.Array.IndexOf(list, Path.GetFileName(fileName)) >= 0;
        }
    }
}
