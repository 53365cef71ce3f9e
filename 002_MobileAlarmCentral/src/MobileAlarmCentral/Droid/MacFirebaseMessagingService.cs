/*
 * Receives Firebase push messages and token refreshes, and exposes MessageReceived as the common
 * handler that HealthcareService also uses for local nudges. A message first passes a login check
 * and is logged, then filtered: badge pushes are dropped, keep-alive or message-less pushes only
 * trigger a keep-alive, and repeated notification ids are skipped. Remaining messages send
 * telemetry or an acknowledgement, wake the screen, play the named sound and post or update the
 * alarm notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Firebase.Messaging;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using EvneRex;

// ReSharper disable once CheckNamespace
namespace MobileAlarmCentral.Droid
{
    /// <summary>
    /// Registered for the Firebase messaging intent, so the platform routes incoming messages and
    /// token changes here.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MacFirebaseMessagingService : FirebaseMessagingService
    {
        // Used because OnMessage is called 2 times after McaRegistration
        private static List<string> PushNotificationsBackLog = new List<string>();
        // Guards the dedup list, because MessageReceived runs on thread-pool threads for both
        // Firebase and local pushes.
        private static readonly object PushNotificationsBackLogLock = new object();

        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);
            // The flag is cleared before sending, marking that the server does not yet have this
            // token.
            App.IsPushTokenSent = false;
            HealthcareClient.SendPushRegistrationToServer(token);
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);
            // Passing isLocal as false selects the Firebase path, where a logged-out user causes
            // the Firebase instance id to be deleted.
            Task.Run(() => MessageReceived(this, message.Data, false));
        }

        public static async Task MessageReceived(Context context, IDictionary<string, string> data, bool isLocal)
        {
            try
            {
                var isLoggedIn = await DbHelper.IsUserLoggedInWithVeltelioClientsInitAsync().ConfigureAwait(false);
                if (!isLoggedIn)
                {
                    if (isLocal)
                    {
                        HealthcareService.DisposeTrafficServerClientIfNeeded();
                        return;
                    }

                    NativeHealthcareClient.FirebaseDeleteInstanceId();
                    return;
                }

                // For example, a local push with message=Hi and sound=a.wav is logged as
                // LOCALmessage=Hi;sound=a.wav.
                var push = (isLocal ? "LOCAL" : "FCM") + string.Join(";", data.Select(x => x.Key + "=" + x.Value).ToArray());
                BackLog.AddBackLog(push);
                LoggingHelper.LogDetails(push);

                // Any badge key ends processing, whatever other keys the data holds.
                if (data.TryGetValue("badge", out var badge))
                {
                    return;
                }

                if (data.TryGetValue("keepAlive", out var isKeepAliveValue))
                {
                    // Matches case-insensitively and by substring, so "True" or " true" both
                    // count; any other value falls through to the message check.
                    if (isKeepAliveValue.ToLowerInvariant().Contains("true"))
                    {
                        NativeHealthcareClient.KeepAlive();
                        return;
                    }
                }

                if (!data.TryGetValue("message", out var message))
                {
                    NativeHealthcareClient.KeepAlive();
                    return;
                }

                var isNotificationExists = data.TryGetValue("notificationId", out var notificationId);
                if (PushNotificationsBackLog == null) PushNotificationsBackLog = new List<string>();
                if (isNotificationExists)
                {
                    // Missing or empty ids are never recorded, so such messages always pass the
                    // duplicate check.
                    if (!string.IsNullOrEmpty(notificationId))
                    {
                        lock (PushNotificationsBackLogLock)
                        {
                            if (PushNotificationsBackLog.IndexOf(notificationId) > -1)
                            {
                                Android.Util.Log.Debug(nameof(MacFirebaseMessagingService), $"notificationId Exists...Skipping {notificationId}");
                                return;
                            }
                            // Bounds the list's size: it grows to 301 ids, then the next new id
                            // clears it and starts over at one entry, after which earlier ids can
                            // pass again.
                            if (PushNotificationsBackLog?.Count > 300)
                            {
                                PushNotificationsBackLog?.Clear();
                            }
                            PushNotificationsBackLog?.Add(notificationId);
                        }
                    }
                }

                // notificationId is null here when the data had none.
                App.Client?.SendTelemetryOrEventReceivedAck(data, isLocal, notificationId);
                Android.Util.Log.Debug(nameof(MacFirebaseMessagingService), $"{DateTime.Now.ToString()} ProcessPushNotification ");

                // Wake Device on Alarm Event.
                NativeUtils.WakeLockScreenOn(context);

                // MediaHelper resolves the sound name to a resource id. Without a sound key, only
                // the notification is posted, on the no-sound channel.
                if (data.TryGetValue("sound", out var sound))
                {
                    PlaySound(sound, context);
                }

                NativeHealthcareClient.CreateOrUpdateNotification(context, message, Utils.FirebaseNotificationId, Utils.NotificationChannelIdNoSound);
            }
            catch (Exception e)
            {
                // Any failure, including one from the sound or the notification, is logged and the
                // push is dropped.
                LoggingHelper.LogDetails("Error MessageReceived " + e.Message);
            }
        }

        private static void PlaySound(string sound, Context context)
        {
            var soundResId = MediaHelper.GetSoundResId(sound);
            NativeHealthcareClient.CreateMediaPlayerAndPlay(soundResId, context);
        }
    }
}
