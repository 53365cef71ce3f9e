/*
 * Static Android helpers used by shared code and by HealthcareService. They start and keep alive
 * the service, set up and remove the Firebase push token, build notifications and their channels,
 * play connection sounds, place calls, open system screens and schedule a job that carries a saved
 * media volume. Many helpers take their Context from the Context property, which prefers the
 * application context and falls back to the running service; calling, permission and
 * install-prompt helpers use MainActivity._singleton instead. Notifications go through
 * CreateOrUpdateNotification, which calls GetNotification, and GetNotification also creates the
 * channel on Android 8 and later.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.Gms.Common;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Util;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Firebase.Messaging;
using Java.Util;
using MobileAlarmCentral.Droid;
using Xamarin.Forms;
using AlertDialog = MobileAlarmCentral.Droid.AlertDialog;

[assembly: Dependency(typeof(HealthCareServiceImplementation))]
namespace MobileAlarmCentral.Droid
{
    // Native non-shared and compile-time functions, like
    // JobScheduler, native notifications, ringer and media volume settings, etc.

    public class NativeHealthcareClient
    {
        /// <summary>
        /// Falls back to the service instance when there is no application context; the result can
        /// still be null, which is why some callers use ?.
        /// </summary>
        static Context Context => Android.App.Application.Context ?? HealthcareService._singleton;

        static readonly string[] CallPhonePermissions = {
            Android.Manifest.Permission.CallPhone
        };

        static readonly string[] LocationPermissions = {
            Android.Manifest.Permission.AccessFineLocation,
        };

        /// <summary>
        /// A null argument means the Context property is used instead.
        /// </summary>
        static JobScheduler GetJobScheduler(Context context) => (JobScheduler)(context ?? Context).GetSystemService(Context.JobSchedulerService);
        static AudioManager GetAudioManager(Context context) => (AudioManager)(context ?? Context).GetSystemService(Context.AudioService);

        public static void StartService()
        {
            // Nothing is started while the service reports itself ready.
            if (!HealthcareService.IsReady())
            {
                var ctx = Context;
                // From Android 8 a service started from the background must use
                // StartForegroundService, and the service must then call StartForeground promptly.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    ctx?.StartForegroundService(new Intent(ctx, typeof(HealthcareService)));
                }
                else
                {
                    ctx?.StartService(new Intent(ctx, typeof(HealthcareService)));
                }
            }
        }

        public static void KeepAlive()
        {
            LoggingHelper.LogDetails("Performing keepalive...");

            if (!HealthcareService.IsReady())
            {
                StartService();
            }
            else
            {
                // With the service already running, the keepalive forces a traffic server client
                // start on a pool thread.
                StartTrafficServerClientIfNeeded(true);
            }
        }

        public static void StartTrafficServerClientIfNeeded(bool forced = false)
        {
            // forced starts a client even when one already exists.
            if (HealthcareService.TrafficServerClient == null || forced)
            {
                LoggingHelper.LogDetails("Start TrafficServer Client If Needed...");
                Task.Run(() => HealthcareService.StartTrafficServerClient());
            }
        }

        public static void StopService()
        {
            HealthcareService._singleton?.StopSelf();
            // Token removal runs on a pool thread after the service has been asked to stop.
            Task.Run(() => FirebaseDeleteInstanceId());
        }

        /// <summary>
        /// Returns true when deletion threw and false when it succeeded; the name of the flag
        /// reverses the usual meaning of a success result.
        /// </summary>
        public static bool FirebaseDeleteInstanceId()
        {
            bool error = false;

            try
            {
                FirebaseMessaging.Instance.DeleteToken();
            }
            catch (Exception ex)
            {
                Log.Info("HealthcareClient", ex.ToString());

                error = true;
            }

            return error;
        }

        public static void ShowNetworkConnectionProblemNotification()
        {
            NativeUtils.WakeLockScreenOn(Context);
            // Posted on the no-sound channel; the offline sound is played separately right after.
            CreateOrUpdateNotification(Context, Resx.AppResources.NoServerConnectionMessage, Utils.SystemNotificationId, Utils.NotificationChannelIdNoSound);
            PlayNetworkDisсonnectedSound();
        }

        public static void CreateOrUpdateNotification(Context context, string message, int notificationId, string channelId, Android.Net.Uri sound = null)
        {
            try
            {
                var notificationManager = context.GetSystemService(global::Android.Content.Context.NotificationService) as NotificationManager;

                // Cancelling first makes the same id post anew instead of updating the existing
                // notification in place.
                notificationManager.Cancel(notificationId);

                Android.App.Notification notifyUpdate = GetNotification(context, message, notificationId, notificationManager, channelId, sound);
                notificationManager.Notify(notificationId, notifyUpdate);
            }
            catch (System.Exception ex)
            {
                // Failures are only logged; the caller is not told.
                Log.Error(typeof(HealthcareClient).ToString(), ex.ToString());
            }
        }

        public static Android.App.Notification GetNotification(Context ctx, string message, int notificationId, NotificationManager notificationManager, string channelId, Android.Net.Uri sound = null)
        {
            // Build a new notification for each new message
            var notificationIntent = new Intent(ctx, typeof(SplashActivity));
            notificationIntent.AddFlags(ActivityFlags.SingleTop);
            // Request code 0 with UpdateCurrent means every notification shares one PendingIntent
            // that is refreshed each time; Immutable is required for apps targeting Android 12 and
            // later.
            var pendingIntent = PendingIntent.GetActivity(ctx, 0, notificationIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            // Ongoing keeps the notification from being swiped away, and a tap opens
            // SplashActivity; the vibration pattern is 1000 ms off followed by 1000 ms on.
            NotificationCompat.Builder builder = new NotificationCompat.Builder(ctx, channelId)
               .SetContentTitle(Resx.AppResources.AppNameFull)
               .SetContentText(message)
               .SetAutoCancel(true)
               .SetOngoing(true)
               .SetContentIntent(pendingIntent)
               .SetPriority((int)NotificationPriority.High)
               .SetVibrate(new long[] { 1000, 1000 });

            if (sound != null)
            {
                builder.SetSound(sound);
            }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // The background-service notification uses the white logo, and every other
                // notification uses the color logo.
                if (notificationId == Utils.BackgroundServiceId)
                {
                    builder.SetSmallIcon(Resource.Drawable.logo_notification_white);
                }
                else
                {
                    builder.SetSmallIcon(Resource.Drawable.logo_notification_color);
                }
            }
            else
            {
                builder.SetSmallIcon(Resource.Drawable.logo_notification_white);
            }

            // On Android 8 and later a channel's sound and vibration are fixed once it is created,
            // so a sound passed for an existing channel id changes nothing there, and
            // builder.SetSound is ignored in favour of the channel.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                bool addChannel = true;

                if (notificationManager != null)
                {
                    var l = notificationManager.NotificationChannels;

                    // A null channel list counts as empty, so the channel is created.
                    for (int i = 0; l != null && i < l.Count; i++)
                    {
                        if (l[i].Id == channelId)
                            addChannel = false;
                    }
                }

                if (addChannel)
                {
                    NotificationChannel channel;
                    string channelStringId = string.Empty;
                    // An unrecognised channel id gets an empty label, so its name is just " MAC
                    // Notification Channel".
                    if (channelId == Utils.NotificationChannelId)
                    {
                        channelStringId = "Sound ON";
                    }
                    else if (channelId == Utils.NotificationChannelIdNoSound)
                    {
                        channelStringId = "No Sound";
                    }
                    else if (channelId == Utils.NotificationChannelIdNoSoundNoVibration)
                    {
                        channelStringId = "No Sound NO Vibration";
                    }

                    // Instantiate the channel with the default constructor for Android 8/Pie and up.
                    channel = new NotificationChannel(channelId, $"{channelStringId} MAC Notification Channel", NotificationImportance.Max)
                    {
                        LockscreenVisibility = NotificationVisibility.Public
                    };
                    var audioAttr = new Android.Media.AudioAttributes.Builder()
                        .SetUsage(AudioUsageKind.Alarm)
                        .Build();

                    // A null sound makes the channel silent; the alarm usage ties its sound to the
                    // alarm volume.
                    channel.SetSound(sound, audioAttr);

                    channel.SetBypassDnd(true);
                    channel.SetShowBadge(true);

                    // Only the no-sound-no-vibration channel is created without a vibration
                    // pattern.
                    if (channelId != Utils.NotificationChannelIdNoSoundNoVibration)
                    {
                        // Use this property to enable or disable vibration for notifications that use this channel.
                        channel.SetVibrationPattern(new long[] { 1000, 1000 });
                    }
                    notificationManager.CreateNotificationChannel(channel);
                }
            }

            return builder.Build();
        }

        public static void HideNotification(int notificationId)
        {
            // Does nothing when no context or notification manager is available.
            var notificationManager = Context?.GetSystemService(global::Android.Content.Context.NotificationService) as NotificationManager;
            notificationManager?.Cancel(notificationId);
        }

        public static void PlayNetworkConnectedSound()
        {
            CreateMediaPlayerAndPlay(MobileAlarmCentral.Droid.Resource.Raw.online, Context);
        }

        public static void PlayNetworkDisсonnectedSound()
        {
            CreateMediaPlayerAndPlay(MobileAlarmCentral.Droid.Resource.Raw.offline, Context);
        }

        /// <summary>
        /// MediaPlayer.Create returns null when the resource can't be prepared, and every following
        /// call is then skipped.
        /// </summary>
        public static void CreateMediaPlayerAndPlay(int res, Context ctx)
        {
            var player = MediaPlayer.Create(ctx, res);
            // The legacy Music stream ties playback to the media volume.
            player?.SetAudioAttributes(new AudioAttributes.Builder()
                .SetLegacyStreamType(Stream.Music)
                .Build());

            player?.SetOnCompletionListener(new MediaPlayerCompletionListener());
            player?.Start();
        }

        public static void InitPushNotifications()
        {
            int googlePlayServicesAvailable = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Android.App.Application.Context);
            LoggingHelper.LogDetails("InitPushNotifications isGooglePlayServicesAvailable: " + googlePlayServicesAvailable);

            switch (googlePlayServicesAvailable)
            {
                case ConnectionResult.Success:
                    // The token is requested on a pool thread, and its result goes to
                    // FirebaseInstanceIdSuccessListener.
                    Task.Run(() =>
                    {
                        FirebaseMessaging.Instance.GetToken().AddOnCompleteListener(new FirebaseInstanceIdSuccessListener());
                    });
                    break;
                default:
                    // Dialogs are built on the UI thread. A user-resolvable error shows its code
                    // and description, and any other error shows a generic message.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        if (GoogleApiAvailability.Instance.IsUserResolvableError(googlePlayServicesAvailable))
                        {

                            AlertDialog dialog = new AlertDialog();
                            dialog.Init();
                            dialog.SetTitle(Resx.AppResources.Warning);
                            dialog.SetText(string.Format(Resx.AppResources.AndroidPushUserFailMessage, googlePlayServicesAvailable, GoogleApiAvailability.Instance.GetErrorString(googlePlayServicesAvailable)));
                            dialog.SetNeutralButton(Resx.AppResources.OK);
                            dialog.Show();
                        }
                        else
                        {
                            AlertDialog dialog = new AlertDialog();
                            dialog.Init();
                            dialog.SetTitle(Resx.AppResources.Warning);
                            dialog.SetText(Resx.AppResources.AndroidPushFailMessage);
                            dialog.SetNeutralButton(Resx.AppResources.OK);
                            dialog.Show();

                        }
                    });
                    break;
            }
        }

        public static void CallNumber(string number, string displayName)
        {
            // Without the call permission no call is placed; the permission is requested, and the
            // caller has to call again once it is granted.
            if (ContextCompat.CheckSelfPermission(MainActivity._singleton, Android.Manifest.Permission.CallPhone) == Android.Content.PM.Permission.Granted)
            {
                Intent callIntent = new Intent(Intent.ActionCall);
                callIntent.SetData(Android.Net.Uri.Parse("tel:" + number));

                MainActivity._singleton.StartActivity(callIntent);
            }
            else
                ActivityCompat.RequestPermissions(MainActivity._singleton, CallPhonePermissions, 0);
        }

        public static void RequestBatteryOptimizationPermission()
        {
            // The battery-optimization exemption prompt exists only from Android 6 (M).
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                return;
            var activity = MainActivity._singleton;
            var intent = new Intent();
            var packageName = activity.PackageName;
            PowerManager pm = (PowerManager)activity.GetSystemService(Context.PowerService);
            // The system prompt opens only while the app is still subject to battery optimization.
            if (!pm.IsIgnoringBatteryOptimizations(packageName))
            {
                intent.SetAction(Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations);
                intent.SetData(Android.Net.Uri.Parse("package:" + packageName));
                activity.StartActivity(intent);
            }
        }

        public static void InstallApk(string filePath)
        {
            var file = new Java.IO.File(filePath);

            // The authority must match a FileProvider declared in the app manifest, or
            // GetUriForFile throws.
            Android.Net.Uri photoURI = FileProvider.GetUriForFile(Context,
                "com.veltelio.mac.fileprovider", file);

            Intent intent = new Intent(Intent.ActionView)
                .SetDataAndType(photoURI, "application/vnd.android.package-archive");
            //grant permission to system
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            // NewTask is required because the activity is started from a non-activity context.
            intent.AddFlags(ActivityFlags.NewTask);

            Context.StartActivity(intent);
        }

        /// <summary>
        /// Returns 0 when there is no scheduler or no pending job list.
        /// </summary>
        public static int PendingJobsCount(Context context = null) => GetJobScheduler(context)?.AllPendingJobs?.Count ?? 0;

        public static void ScheduleJob(int deadlineMinutes, int oldMediaVolume)
        {
            // Every pending job of the app is cancelled first, not only job id 0, and this
            // requires HealthcareService._singleton to be set.
            CancelJobs(HealthcareService._singleton);

            JobInfo.Builder builder = new JobInfo.Builder(0, new ComponentName(HealthcareService._singleton, global::Java.Lang.Class.FromType(typeof(HealthcareService))));
            builder.SetRequiredNetworkType(NetworkType.Any);
            builder.SetRequiresCharging(false);
            // Minimum latency and deadline are equal, so the job runs about deadlineMinutes later;
            // for example, 5 gives 300000 ms for both. Values above 35791 minutes overflow int.
            builder.SetMinimumLatency(deadlineMinutes * 60 * 1000);
            builder.SetOverrideDeadline(deadlineMinutes * 60 * 1000);

            //store volume value in job extras
            var extras = new PersistableBundle();
            // The saved volume travels with the job under the key "old_media_volume".
            extras.PutInt("old_media_volume", oldMediaVolume);
            builder.SetExtras(extras);

            JobScheduler jobScheduler = (JobScheduler)HealthcareService._singleton.GetSystemService(Context.JobSchedulerService);
            var scheduleResult = jobScheduler.Schedule(builder.Build());
            LoggingHelper.LogDetails("Scheduling job: " + (scheduleResult == JobScheduler.ResultSuccess ? "Success" : "Failure"));
        }

        public static void CancelJobs(Context context = null) => GetJobScheduler(context)?.CancelAll();


        /// <summary>
        /// A null context makes both audio helpers use the Context property.
        /// </summary>
        public static void SetRingerMode(RingerMode ringerMode, Context context = null) => GetAudioManager(context).RingerMode = ringerMode;
        /// <summary>
        /// Flags 0 change the media volume without showing the volume UI or playing a sound.
        /// </summary>
        public static void SetMediaVolume(int oldMediaVolume, Context context = null) => GetAudioManager(context).SetStreamVolume(Stream.Music, oldMediaVolume, 0);
    }
}
