/*
 * Broadcast receiver registered through its attribute. Its OnReceive takes no action on what it
 * receives.
 */
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Veltelio;
using Xamarin.Forms;

namespace MobileAlarmCentral.Droid.Receivers
{
    [BroadcastReceiver]
    public class NetworkStatusBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
        }
    }
}
