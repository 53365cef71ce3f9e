/*
 * MediaPlayer completion listener that resets and releases the player as soon as playback
 * finishes.
 */
using Android.Media;
using Java.Lang;

namespace MobileAlarmCentral.Droid
{
    public class MediaPlayerCompletionListener : Java.Lang.Object, MediaPlayer.IOnCompletionListener
    {
        public void Dispose()
        {
        }

        public void OnCompletion(MediaPlayer mp)
        {
            mp.Reset();
            mp.Release();
        }
    }
}
