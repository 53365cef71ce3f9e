// Stands in for Android.OS.BatteryManager, BatteryStatus and BatteryPlugged (Mono.Android): the battery broadcast's extras.
namespace Android.OS
{
    public static class BatteryManager
    {
        public const string ExtraLevel = "level";
        public const string ExtraScale = "scale";
        public const string ExtraStatus = "status";
        public const string ExtraPlugged = "plugged";
    }

    public enum BatteryStatus
    {
        Unknown = 1,
        Charging = 2,
        Discharging = 3,
        NotCharging = 4,
        Full = 5,
    }

    public enum BatteryPlugged
    {
        Ac = 1,
        Usb = 2,
        Wireless = 4,
    }
}
