/*
 * Contract that reports the remaining charge percent, the charge status and the current power
 * source.
 */
namespace Veltelio
{
    public interface IBattery
    {
        int RemainingChargePercent { get; }
        BatteryStatus Status { get; }
        PowerSource PowerSource { get; }

    }
}
