/*
 * Briefly wakes the device screen by taking and then at once releasing a bright-screen wake lock.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace MobileAlarmCentral.Droid
{
    public static class NativeUtils
    {
        public static void WakeLockScreenOn(Context context)
        {
            PowerManager powerManager = (PowerManager)context?.GetSystemService(Context.PowerService);
            // AcquireCausesWakeup turns the screen on when the lock is acquired. Because it is
            // released right away, the lock does not keep the screen on afterwards.
            PowerManager.WakeLock wakelock = powerManager.NewWakeLock(WakeLockFlags.ScreenBright | WakeLockFlags.AcquireCausesWakeup, "HealthcareClient");
            wakelock.Acquire();
            wakelock.Release();
        }
    }
}
