/*
 * Reports battery charge, charging state and power source to shared code through IBattery. Each
 * property reads the sticky battery-changed broadcast afresh and maps Android's status and plug
 * codes onto the shared enums, so nothing is cached between calls.
 */
using System;
using Android.Content;
using Android.OS;
using Android.App;
using Veltelio;
using BatteryStatus = Veltelio.BatteryStatus;
using BatteryStatus2 = Android.OS.BatteryStatus;

[assembly: Xamarin.Forms.Dependency(typeof(MobileAlarmCentral.Droid.BatteryImplementation))]

namespace MobileAlarmCentral.Droid
{
    public class BatteryImplementation : IBattery
    {
        public int RemainingChargePercent
        {
            get
            {
                try
                {
                    // A null receiver does not register a listener; the call only returns the last
                    // sticky battery broadcast.
                    using (var filter = new IntentFilter(Intent.ActionBatteryChanged))
                    using (var battery = Android.App.Application.Context.RegisterReceiver(null, filter))
                    {
                        var level = battery.GetIntExtra(BatteryManager.ExtraLevel, -1);
                        var scale = battery.GetIntExtra(BatteryManager.ExtraScale, -1);

                        // The 100D makes the division floating point, so level 37 on scale 50
                        // gives 74.0 and Floor keeps 74; a fraction such as 74.6 floors to 74.
                        return (int)Math.Floor(level * 100D / scale);
                    }
                }
                catch
                {
                    // Any exception from the broadcast query reaches the caller unchanged.
                    throw;
                }
            }
        }

        public BatteryStatus Status
        {
            get
            {
                try
                {
                    using (var filter = new IntentFilter(Intent.ActionBatteryChanged))
                    using (var battery = Android.App.Application.Context.RegisterReceiver(null, filter))
                    {
                        var status = battery.GetIntExtra(BatteryManager.ExtraStatus, -1);
                        var isCharging = status == (int)BatteryStatus2.Charging || status == (int)BatteryStatus2.Full;

                        var chargePlug = battery.GetIntExtra(BatteryManager.ExtraPlugged, -1);
                        var usbCharge = chargePlug == (int)BatteryPlugged.Usb;
                        var acCharge = chargePlug == (int)BatteryPlugged.Ac;
                        var wirelessCharge = false;

                        wirelessCharge = chargePlug == (int)BatteryPlugged.Wireless;

                        // Only the plug state decides isCharging here, and this replaces the value
                        // computed from the status extra.
                        isCharging = acCharge || usbCharge || wirelessCharge;

                        // Any plugged source reports Charging, even when the status is Full; for
                        // example, an AC plug with a full battery gives Charging.
                        if (isCharging) return BatteryStatus.Charging;

                        // Reached only when unplugged; a missing status (-1) or any unlisted code
                        // maps to Unknown.
                        switch (status)
                        {
                            case (int)BatteryStatus2.Charging:
                                return BatteryStatus.Charging;
                            case (int)BatteryStatus2.Discharging:
                                return BatteryStatus.Discharging;
                            case (int)BatteryStatus2.Full:
                                return BatteryStatus.Full;
                            case (int)BatteryStatus2.NotCharging:
                                return BatteryStatus.NotCharging;
                            default:
                                return BatteryStatus.Unknown;
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        public Veltelio.PowerSource PowerSource
        {
            get
            {
                try
                {
                    using (var filter = new IntentFilter(Intent.ActionBatteryChanged))
                    using (var battery = Android.App.Application.Context.RegisterReceiver(null, filter))
                    {
                        var status = battery.GetIntExtra(BatteryManager.ExtraStatus, -1);
                        var isCharging = status == (int)BatteryStatus2.Charging || status == (int)BatteryStatus2.Full;
                        var chargePlug = battery.GetIntExtra(BatteryManager.ExtraPlugged, -1);
                        var usbCharge = chargePlug == (int)BatteryPlugged.Usb;
                        var acCharge = chargePlug == (int)BatteryPlugged.Ac;
                        var wirelessCharge = false;

                        wirelessCharge = chargePlug == (int)BatteryPlugged.Wireless;

                        isCharging = acCharge || usbCharge || wirelessCharge;

                        // With no plug (-1 or any unmatched code) the source is Battery; AC is
                        // tested before USB, then wireless.
                        if (!isCharging) return Veltelio.PowerSource.Battery;
                        if (acCharge) return Veltelio.PowerSource.Ac;
                        if (usbCharge) return Veltelio.PowerSource.Usb;
                        if (wirelessCharge) return Veltelio.PowerSource.Wireless;
                        return Veltelio.PowerSource.Other;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
