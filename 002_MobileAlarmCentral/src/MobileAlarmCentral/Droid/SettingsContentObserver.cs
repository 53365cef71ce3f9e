/*
 * Content observer that logs every reported settings change and asks App.Client, if present, to
 * check the sound settings and notify the user.
 */
using System;
using Android.Content;
using Android.Database;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.App;
using Android.Util;

namespace MobileAlarmCentral.Droid
{
    public class SettingsContentObserver : ContentObserver
    {
        /// <summary>
        /// The uri argument is ignored, and a null handler is passed to the base.
        /// </summary>
        public SettingsContentObserver(Android.Net.Uri uri) : base(null) { }
        public override bool DeliverSelfNotifications()
        {
            return base.DeliverSelfNotifications();
        }

        public override void OnChange(bool selfChange)
        {
            base.OnChange(selfChange);
            Log.Verbose("SETTINGS", "Settings change detected");
            App.Client?.CheckSoundSettingsAndNotifyUser();
        }
    }
}
