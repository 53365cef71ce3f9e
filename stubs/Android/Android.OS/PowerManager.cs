// Stands in for Android.OS.PowerManager, its WakeLock and WakeLockFlags (Mono.Android): a wake lock that wakes the device logs that the screen came on.
using System;

namespace Android.OS
{
    [Flags]
    public enum WakeLockFlags
    {
        Partial = 0x1,
        ScreenBright = 0xa,
        AcquireCausesWakeup = 0x10000000,
    }

    public sealed class PowerManager : Java.Lang.Object
    {
        internal PowerManager()
        {
        }

        /// <summary>Set while a wake lock that turns the screen on is held or was last acquired.</summary>
        public bool IsInteractive { get; internal set; } = true;

        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock(this, levelAndFlags, tag);

        /// <summary>This machine has no battery optimisation that could stop the app, so every package is exempt.</summary>
        public bool IsIgnoringBatteryOptimizations(string packageName) => true;

        public sealed class WakeLock : Java.Lang.Object
        {
            private readonly PowerManager _owner;
            private readonly WakeLockFlags _flags;
            private int _count;

            internal WakeLock(PowerManager owner, WakeLockFlags flags, string tag)
            {
                _owner = owner;
                _flags = flags;
                Tag = tag;
            }

            public string Tag { get; }

            public bool IsHeld => _count > 0;

            public void Acquire()
            {
                _count++;
                if ((_flags & WakeLockFlags.AcquireCausesWakeup) != 0)
                {
                    _owner.IsInteractive = true;
                    Android.Util.Log.Info("PowerManager", "screen on (wake lock " + Tag + ")");
                }
            }

            public void Release()
            {
                if (_count == 0) throw new Java.Lang.RuntimeException("WakeLock under-locked " + Tag);
                _count--;
            }
        }
    }
}
