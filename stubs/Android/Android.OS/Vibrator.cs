// Stands in for Android.OS.Vibrator and VibrationEffect (Mono.Android): keeps the pattern being played until cancelled.
namespace Android.OS
{
    public class VibrationEffect : Java.Lang.Object
    {
        private VibrationEffect(long[] timings, int repeat)
        {
            Timings = timings;
            Repeat = repeat;
        }

        public long[] Timings { get; }

        public int Repeat { get; }

        public static VibrationEffect CreateWaveform(long[] timings, int repeat) => new VibrationEffect(timings, repeat);
    }

    public class Vibrator : Java.Lang.Object
    {
        internal Vibrator()
        {
        }

        /// <summary>The pattern now vibrating, or null.</summary>
        public VibrationEffect Current { get; private set; }

        public bool HasVibrator() => true;

        public void Vibrate(VibrationEffect vibe) => Current = vibe;

        public void Vibrate(long[] pattern, int repeat) => Current = VibrationEffect.CreateWaveform(pattern, repeat);

        public void Cancel() => Current = null;
    }
}
