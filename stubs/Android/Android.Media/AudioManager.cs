// Stands in for Android.Media.AudioManager (Mono.Android): stream volumes, ringer mode, audio mode and speakerphone of the device.
// A volume change is told to the observers of the system settings, and a ringer-mode change is broadcast, as Android does.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Media
{
    public class AudioManager : Java.Lang.Object
    {
        public const string RingerModeChangedAction = "android.media.RINGER_MODE_CHANGED";
        public const string ExtraRingerMode = "android.media.EXTRA_RINGER_MODE";

        /// <summary>
        /// Fixed maxima here; on a device they depend on its audio configuration.
        /// </summary>
        private static readonly Dictionary<Stream, int> MaxVolumes = new Dictionary<Stream, int>
        {
            { Stream.VoiceCall, 5 }, { Stream.System, 7 }, { Stream.Ring, 7 }, { Stream.Music, 15 }, { Stream.Alarm, 7 }, { Stream.Notification, 7 },
        };

        private readonly Dictionary<Stream, int> _volumes = new Dictionary<Stream, int>
        {
            { Stream.VoiceCall, 4 }, { Stream.System, 7 }, { Stream.Ring, 5 }, { Stream.Music, 5 }, { Stream.Alarm, 6 }, { Stream.Notification, 5 },
        };

        private RingerMode _ringerMode = RingerMode.Normal;

        internal AudioManager()
        {
        }

        public Mode Mode { get; set; } = Mode.Normal;

        public bool SpeakerphoneOn { get; set; }

        public RingerMode RingerMode
        {
            get => _ringerMode;
            set
            {
                if (_ringerMode == value) return;
                _ringerMode = value;
                var intent = new Intent(RingerModeChangedAction);
                intent.PutExtra(ExtraRingerMode, (int)value);
                Android.App.Application.Context?.SendBroadcast(intent);
            }
        }

        public int GetStreamVolume(Stream streamType)
        {
            lock (_volumes) return _volumes[streamType];
        }

        public int GetStreamMaxVolume(Stream streamType) => MaxVolumes[streamType];

        /// <summary>
        /// The flags are ignored: no volume panel is shown and no sound is played.
        /// </summary>
        public void SetStreamVolume(Stream streamType, int index, VolumeNotificationFlags flags)
        {
            lock (_volumes) _volumes[streamType] = Math.Max(0, Math.Min(index, MaxVolumes[streamType]));
            Android.App.Application.Context?.ContentResolver.NotifyChange(
                Android.Net.Uri.Parse(Android.Provider.Settings.System.ContentUri + "/volume_" + streamType.ToString().ToLowerInvariant()), null);
        }
    }
}
