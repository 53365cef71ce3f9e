/*
 * Declares an enabled broadcast receiver whose OnReceive takes no action on any intent it
 * receives.
 */
using Android.App;
using Android.Content;
using Android.Util;

namespace MobileAlarmCentral.Droid
{
    [BroadcastReceiver(Enabled = true)]
    public class RingerModeStateChangeReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
        }
    }
}
