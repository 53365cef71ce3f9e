/*
 * Power sources reported through IBattery.PowerSource, numbered from zero.
 */
namespace Veltelio
{
    public enum PowerSource
    {
        Battery = 0,
        Ac = 1,
        Usb = 2,
        Wireless = 3,
        Other = 4
    }
}
