// Stands in for AndroidX.Core.App.NotificationCompat.Builder (Xamarin.AndroidX.Core): builds an Android.App.Notification.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.ContentTitle = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.ContentText = text;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                _notification.AutoCancel = autoCancel;
                return this;
            }

            public Builder SetOngoing(bool ongoing)
            {
                _notification.Ongoing = ongoing;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder SetPriority(int pri)
            {
                _notification.Priority = pri;
                return this;
            }

            public Builder SetVibrate(long[] pattern)
            {
                _notification.Vibrate = pattern;
                return this;
            }

            public Builder SetSound(Android.Net.Uri sound)
            {
                _notification.Sound = sound;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                _notification.SmallIcon = icon;
                return this;
            }

            /// <summary>
            /// Returns the same object on every call, so setters called later change notifications
            /// already built; the real Builder makes a new one each time.
            /// </summary>
            public Notification Build() => _notification;
        }
    }
}
