// Stands in for Android.Media.MediaPlayer, AudioAttributes(+Builder), Ringtone and RingtoneManager (Mono.Android).
// This machine has no speaker: a player "plays" its file for the file's length (WAV header; other files end at once),
// logs start and stop like the media service does, then calls its completion listener unless it loops.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Media
{
    public class AudioAttributes : Java.Lang.Object
    {
        public AudioUsageKind Usage { get; private set; }

        public Stream LegacyStreamType { get; private set; } = Stream.Music;

        public class Builder : Java.Lang.Object
        {
            private readonly AudioAttributes _attributes = new AudioAttributes();

            public Builder SetUsage(AudioUsageKind usage)
            {
                _attributes.Usage = usage;
                return this;
            }

            public Builder SetLegacyStreamType(Stream streamType)
            {
                _attributes.LegacyStreamType = streamType;
                return this;
            }

            public AudioAttributes Build() => _attributes;
        }
    }

    public class MediaPlayer : Java.Lang.Object
    {
        private readonly string _source;
        private readonly TimeSpan _duration;
        private IOnCompletionListener _completionListener;
        private CancellationTokenSource _playing;

        private MediaPlayer(string source, TimeSpan duration)
        {
            _source = source;
            _duration = duration;
        }

        public interface IOnCompletionListener
        {
            void OnCompletion(MediaPlayer mp);
        }

        public bool Looping { get; set; }

        public bool IsPlaying => _playing != null;

        public float LeftVolume { get; private set; } = 1f;

        public float RightVolume { get; private set; } = 1f;

        public AudioAttributes AudioAttributes { get; private set; }

        /// <summary>A player for a raw resource, or null when the resource is missing (as Android returns null when it cannot prepare).</summary>
        public static MediaPlayer Create(Context context, int resid)
        {
            string file = ResourceIndex.GetFile("raw", "Raw", resid);
            return file == null ? null : new MediaPlayer(file, WavDuration(file));
        }

        /// <summary>
        /// Any URI gives a player that ends at once, whereas Android returns null when it cannot
        /// prepare the URI.
        /// </summary>
        public static MediaPlayer Create(Context context, Android.Net.Uri uri) => new MediaPlayer(uri.ToString(), TimeSpan.Zero);

        public void SetAudioAttributes(AudioAttributes attributes) => AudioAttributes = attributes;

        public void SetOnCompletionListener(IOnCompletionListener listener) => _completionListener = listener;

        public void SetVolume(float leftVolume, float rightVolume)
        {
            LeftVolume = leftVolume;
            RightVolume = rightVolume;
        }

        public void Start()
        {
            if (_playing != null) return;
            var playing = _playing = new CancellationTokenSource();
            Log.Info("MediaPlayer", $"start {Path.GetFileName(_source)} looping={Looping} stream={AudioAttributes?.LegacyStreamType ?? Stream.Music}");
            // The completion listener runs on a thread-pool thread, unlike Android, which calls it
            // on the looper thread of the player.
            Task.Delay(_duration, playing.Token).ContinueWith(t =>
            {
                if (t.IsCanceled || Looping) return;
                _playing = null;
                _completionListener?.OnCompletion(this);
            });
        }

        /// <summary>
        /// Start works again after Stop here, while Android requires Prepare before Start in the
        /// stopped state and otherwise reports an error.
        /// </summary>
        public void Stop()
        {
            var playing = Interlocked.Exchange(ref _playing, null);
            if (playing == null) return;
            playing.Cancel();
            Log.Info("MediaPlayer", $"stop {Path.GetFileName(_source)}");
        }

        /// <summary>
        /// Reset and Release only stop here, while on Android a player needs a new data source
        /// after Reset and is unusable after Release.
        /// </summary>
        public void Reset() => Stop();

        public void Release() => Stop();

        private static TimeSpan WavDuration(string file)
        {
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(file)))
                {
                    if (new string(reader.ReadChars(4)) != "RIFF") return TimeSpan.Zero;
                    reader.ReadInt32();
                    if (new string(reader.ReadChars(4)) != "WAVE") return TimeSpan.Zero;
                    int byteRate = 0;
                    while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                    {
                        string id = new string(reader.ReadChars(4));
                        int size = reader.ReadInt32();
                        if (id == "fmt ")
                        {
                            byte[] fmt = reader.ReadBytes(size);
                            byteRate = BitConverter.ToInt32(fmt, 8);
                        }
                        else if (id == "data")
                        {
                            return byteRate > 0 ? TimeSpan.FromSeconds((double)size / byteRate) : TimeSpan.Zero;
                        }
                        else
                        {
                            reader.BaseStream.Seek(size, SeekOrigin.Current);
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            return TimeSpan.Zero;
        }
    }

    public class Ringtone : Java.Lang.Object
    {
        private readonly MediaPlayer _player;

        internal Ringtone(MediaPlayer player)
        {
            _player = player;
        }

        public bool IsPlaying => _player.IsPlaying;

        public void Play() => _player.Start();

        public void Stop() => _player.Stop();
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
        {
            string name = type == RingtoneType.Notification ? "notification_sound" : type == RingtoneType.Alarm ? "alarm_alert" : "ringtone";
            return Android.Net.Uri.Parse(Android.Provider.Settings.System.ContentUri + "/" + name);
        }

        /// <summary>
        /// A ringtone is always returned here, even for a URI that cannot be played.
        /// </summary>
        public static Ringtone GetRingtone(Context context, Android.Net.Uri ringtoneUri) => new Ringtone(MediaPlayer.Create(context, ringtoneUri));
    }
}
