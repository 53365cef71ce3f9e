// Stands in for Android.App.Notification, NotificationManager, NotificationChannel, PendingIntent and their enums (Mono.Android):
// the notification manager keeps the posted notifications and the channels, and logs what it shows and takes away.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Media;

namespace Android.App
{
    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5,
    }

    public enum NotificationVisibility
    {
        Secret = -1,
        Private = 0,
        Public = 1,
    }

    public enum NotificationPriority
    {
        Min = -2,
        Low = -1,
        Default = 0,
        High = 1,
        Max = 2,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x8000000,
        Immutable = 0x4000000,
        Mutable = 0x2000000,
    }

    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }
        public string ContentTitle { get; internal set; }
        public string ContentText { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public bool Ongoing { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public int Priority { get; internal set; }
        public long[] Vibrate { get; internal set; }
        public Android.Net.Uri Sound { get; internal set; }
        public int SmallIcon { get; internal set; }

        public override string ToString() => $"{ContentTitle}: {ContentText}";
    }

    public class StatusBarNotification : Java.Lang.Object
    {
        internal StatusBarNotification(int id, Notification notification)
        {
            Id = id;
            Notification = notification;
        }

        public int Id { get; }

        public Notification Notification { get; }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public Android.Net.Uri Sound { get; private set; }
        public AudioAttributes AudioAttributes { get; private set; }
        public bool CanBypassDnd { get; private set; }
        public bool CanShowBadge { get; private set; }
        public long[] VibrationPattern { get; private set; }

        public void SetSound(Android.Net.Uri sound, AudioAttributes audioAttributes)
        {
            Sound = sound;
            AudioAttributes = audioAttributes;
        }

        public void SetBypassDnd(bool bypassDnd) => CanBypassDnd = bypassDnd;

        public void SetShowBadge(bool showBadge) => CanShowBadge = showBadge;

        public void SetVibrationPattern(long[] vibrationPattern) => VibrationPattern = vibrationPattern;
    }

    public class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<int, Notification> _active = new Dictionary<int, Notification>();
        private readonly List<NotificationChannel> _channels = new List<NotificationChannel>();

        internal NotificationManager()
        {
        }

        /// <summary>Whether the user let the app change Do-Not-Disturb (and so the ringer mode); the host machine grants it.</summary>
        public bool IsNotificationPolicyAccessGranted { get; set; } = true;

        public IList<NotificationChannel> NotificationChannels
        {
            get
            {
                lock (_channels) return _channels.ToList();
            }
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_channels)
            {
                // A channel with an existing id is replaced whole here; Android keeps the first
                // channel's sound and vibration and updates mainly its name and description.
                _channels.RemoveAll(c => c.Id == channel.Id);
                _channels.Add(channel);
            }
        }

        /// <summary>Shows the notification under the id (replacing one shown there) and logs it, as the status bar would show it.</summary>
        public void Notify(int id, Notification notification)
        {
            // The notification is kept whatever its ChannelId; Android does not show one whose
            // channel was never created.
            lock (_active) _active[id] = notification;
            Android.Util.Log.Info("NotificationManager", $"notify {id} channel={notification.ChannelId} {notification}");
        }

        public void Cancel(int id)
        {
            bool removed;
            lock (_active) removed = _active.Remove(id);
            if (removed) Android.Util.Log.Info("NotificationManager", $"cancel {id}");
        }

        public StatusBarNotification[] GetActiveNotifications()
        {
            lock (_active) return _active.Select(n => new StatusBarNotification(n.Key, n.Value)).ToArray();
        }
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        public Intent Intent { get; }

        /// <summary>
        /// requestCode and flags are ignored, and each call makes a new PendingIntent; Android
        /// reuses a matching one, updates it under UpdateCurrent, and on recent target SDKs rejects
        /// flags that lack both Immutable and Mutable.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);

        /// <summary>Starts the activity the pending intent holds (a tap on the notification).</summary>
        public void Send() => Application.ActivityStarter?.Invoke(Intent);
    }
}
