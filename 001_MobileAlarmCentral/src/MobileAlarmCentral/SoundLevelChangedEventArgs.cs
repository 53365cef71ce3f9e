using System;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Raised by the alarm client when the media volume crosses the level at which alarms may not
    /// be heard.
    /// </summary>
    public class SoundLevelChangedEventArgs : EventArgs
    {
        public bool IsLow { get; }

        public SoundLevelChangedEventArgs(bool isLow)
        {
            IsLow = isLow;
        }
    }
}
