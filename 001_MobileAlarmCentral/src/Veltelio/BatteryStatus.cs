/*
 * Battery charge states reported through IBattery.Status, numbered from zero.
 */
namespace Veltelio
{
    public enum BatteryStatus
    {
        Charging = 0x0000,
        Discharging = 0x0001,
        Full = 0x0002,
        NotCharging = 0x0003,
        Unknown = 0x0004
    }
}
