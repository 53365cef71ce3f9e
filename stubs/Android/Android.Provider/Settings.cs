// Stands in for Android.Provider.Settings (Mono.Android): the settings screens' intent actions and the system-settings URI.
namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionNotificationPolicyAccessSettings = "android.settings.NOTIFICATION_POLICY_ACCESS_SETTINGS";
        public const string ActionRequestIgnoreBatteryOptimizations = "android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS";

        public static class System
        {
            public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://settings/system");
        }
    }
}
