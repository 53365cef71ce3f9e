// Stands in for the device's app data folder: MAC_APP_DATA if set, else a MobileAlarmCentral folder under the user's local application data.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    internal static class AppData
    {
        public static string Directory { get; } =
            Environment.GetEnvironmentVariable("MAC_APP_DATA") is string folder && folder.Length > 0
                ? folder
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MobileAlarmCentral");
    }
}
