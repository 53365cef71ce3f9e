/*
 * Supplies the Android Downloads folder and the base URL for packaged assets. The folder path is
 * returned only when both storage permissions are already granted; otherwise a permission request
 * is started and an empty string comes back.
 */
using System;
using Android.OS;
using Android.App;
using Xamarin.Forms;
using MobileAlarmCentral.Droid;
using Environment = System.Environment;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using Android.Content.PM;

[assembly: Dependency(typeof(BaseUrlImplementation))]
namespace MobileAlarmCentral.Droid
{
    class BaseUrlImplementation : IBaseUrl
    {
        public string DownloadDirectory()
        {
            if (ContextCompat.CheckSelfPermission(MainActivity._singleton, Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted
                    && ContextCompat.CheckSelfPermission(MainActivity._singleton, Android.Manifest.Permission.WriteExternalStorage) == Permission.Granted)
            {
                return global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DirectoryDownloads).AbsolutePath;
            }
            else
            {
                string[] permissions = { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
                // The permission request is asynchronous, so this call returns the empty string at
                // once and the caller has to ask again after the user answers.
                ActivityCompat.RequestPermissions(MainActivity._singleton, permissions, 0);
                return string.Empty;
            }
        }

        public string Get()
        {
            // Base URL under which a WebView loads files from the packaged assets folder.
            return "file:///android_asset/";
        }
    }
}
