/*
 * Plays the app's bundled alert sounds, system ringtones and vibration, and respects the phone's
 * ringer mode. A sound name becomes a raw resource id through GetSoundResId. The StartPlaySound
 * overloads then drive one MediaPlayer, which they keep in a static field. Normal ringer mode
 * plays audio; vibrate mode only vibrates; any other mode plays nothing. The player, ringtone and
 * vibrator live in static fields. Each start method stops what it owns before starting again, and
 * the stop methods can be called at any time, even when nothing is playing. Two Intent helpers
 * carry a flag telling a receiving screen whether to play sound.
 */
using Android.Content;
using Android.Media;
using Android.OS;
using MobileAlarmCentral.Droid;
using Veltelio;
using System;

namespace EvneRex
{
    public static class MediaHelper
    {
        /// <summary>
        /// GetSoundResId matches this name to the doorbell resource, so callers can pass it to pick
        /// that sound.
        /// </summary>
        internal const string DefaultCallSound = "DOORBELL.WAV";
        /// <summary>
        /// Android reads this pattern as alternating off and on durations in milliseconds: wait
        /// 1000 ms, then vibrate 1000 ms. StartVibrate repeats it from index 0 or plays it once
        /// with -1.
        /// </summary>
        internal static readonly long[] VibrationPattern = new long[] { 1000, 1000 };

        /// <summary>
        /// Holds the single player started by StartPlaySound. Each start stops and releases the
        /// previous one first, and StopPlaySound sets it back to null.
        /// </summary>
        private static MediaPlayer _mediaPlayer;
        /// <summary>
        /// Ringtone started by StartPlayRingtone; StopPlayRingtone stops it and clears this field.
        /// </summary>
        private static global::Android.Media.Ringtone _ringtone;
        /// <summary>
        /// Fetched lazily from the first context passed to StartVibrate and reused after that, so
        /// StopVibrate can cancel it.
        /// </summary>
        private static Vibrator _vibrator;

        /// <summary>
        /// For an outgoing call, loops the bundled ringing sound at player volume 1 until
        /// StopPlayCallSound is called. For an incoming call it starts nothing.
        /// </summary>
        internal static void StartPlayCallSound(Context context, bool isIncomingCall)
        {
            if (isIncomingCall)
            {
                // Due to the audio broadcast channel in SIP setting has been kept open, it does not need to play ringtone
                // by phone here.
            }
            else
                StartPlaySound(context, Resource.Raw.ringing, true, 1);
        }

        /// <summary>
        /// Stops the player and the vibration together. A ringtone started by StartPlayRingtone is
        /// not affected.
        /// </summary>
        internal static void StopPlayCallSound()
        {
            StopPlaySound();
            StopVibrate();
        }

        /// <summary>
        /// Turns a sound file name into a raw resource id. Case is ignored, so "doorbell.wav" is
        /// upper-cased to "DOORBELL.WAV", matches DefaultCallSound and gives Resource.Raw.doorbell.
        /// Any name not in the list falls back to alarmcall.
        /// </summary>
        public static int GetSoundResId(string sound)
        {
            int resId = 0;

            // A null sound throws a NullReferenceException here, before any case is tested.
            switch (sound.ToUpperInvariant())
            {
                case "ALARMCALL.WAV": resId = Resource.Raw.alarmcall; break;
                case "ASSAULT.WAV": resId = Resource.Raw.assault; break;
                case "ASSISTANCE.WAV": resId = Resource.Raw.assistance; break;
                case "ASSISTANCE2.WAV": resId = Resource.Raw.assistance2; break;
                case "EMERGENCY.WAV": resId = Resource.Raw.emergency; break;
                case "LEVEL1.WAV": resId = Resource.Raw.level1; break;
                case "LEVEL2.WAV": resId = Resource.Raw.level2; break;
                case "LEVEL3.WAV": resId = Resource.Raw.level3; break;
                case "OPERATIONALALERT1.WAV": resId = Resource.Raw.operationalalert1; break;
                case "OPERATIONALALERT2.WAV": resId = Resource.Raw.operationalalert2; break;
                case "BIRD.WAV": resId = Resource.Raw.bird; break;
                case "DINGDONG.WAV": resId = Resource.Raw.dingdong; break;
                case DefaultCallSound: resId = Resource.Raw.doorbell; break;
                case "RINGING.WAV": resId = Resource.Raw.ringing; break;
                default: resId = Resource.Raw.alarmcall; break;
            }

            return resId;
        }

        /// <summary>
        /// Resolves the name with GetSoundResId and plays it through the resource-id overload. A
        /// resolved id of 0 is replaced with alarmcall.
        /// </summary>
        public static bool StartPlaySound(Context context, string sound, bool looping = false, float volume = float.NaN)
        {
            int resId = GetSoundResId(sound);
            if (resId == 0)
                resId = Resource.Raw.alarmcall;

            return StartPlaySound(context, resId, looping, volume);
        }

        /// <summary>
        /// Plays a raw resource on the voice-call stream. Returns true when no exception was
        /// thrown, including when the ringer is in vibrate or silent mode and no audio plays.
        /// </summary>
        public static bool StartPlaySound(Context context, int resId, bool looping = false, float volume = float.NaN)
        {
            // Stopping first keeps at most one player in _mediaPlayer, and stops a vibration left
            // over from an earlier alert.
            StopPlaySound();
            StopVibrate();

            bool result = false;

            try
            {
                AudioManager audioManager = (AudioManager)context.GetSystemService(Context.AudioService);
                // Audio plays only in normal ringer mode. Vibrate mode falls to the branch below,
                // and silent mode does nothing.
                if (audioManager == null || audioManager.RingerMode == RingerMode.Normal)
                {
                    // Puts audio into communication mode with the speakerphone off, to match the
                    // voice-call stream chosen below.
                    audioManager.Mode = Mode.InCommunication;
                    audioManager.SpeakerphoneOn = false;

                    MediaPlayer mediaPlayer = MediaPlayer.Create(context, resId);
                    // AudioAttributes exist only from API 21. Older versions keep the player's
                    // default stream.
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                    {
                        mediaPlayer.SetAudioAttributes(new AudioAttributes.Builder().SetLegacyStreamType(Android.Media.Stream.VoiceCall).Build());
                    }
                    mediaPlayer.Looping = looping;
                    // When a non-looping sound finishes, the listener resets and releases the
                    // player while _mediaPlayer still refers to it.
                    mediaPlayer.SetOnCompletionListener(new MediaPlayerCompletionListener());
                    // NaN, the default, leaves the player's volume unchanged. Any other value is
                    // applied equally to the left and right channels.
                    if (!float.IsNaN(volume)) mediaPlayer.SetVolume(volume, volume);
                    mediaPlayer.Start();
                    _mediaPlayer = mediaPlayer;
                }
                else if (audioManager.RingerMode == RingerMode.Vibrate)
                {
                    // Looping sounds map to repeat index 0, which vibrates until StopVibrate.
                    // Others map to -1, which runs the pattern once.
                    StartVibrate(context, looping ? 0 : -1);
                }

                // Reached in every ringer mode once no exception has been thrown, so true does not
                // mean that audio was heard.
                result = true;
            }
            catch (Exception ex)
            {
                // Any failure, such as MediaPlayer.Create failing, is only written to the console
                // and leaves result false.
                Console.WriteLine(ex);
            }
            finally
            {
                // Logged in finally, so every attempt is recorded with its outcome, including ones
                // that failed.
                MobileAlarmCentral.Logger.Debug($"MediaHelper {nameof(StartPlaySound)}: resId = {resId}, looping = {looping}, volume = {volume}, result = {result}", DebugOptions.Main);
            }

            return result;
        }

        /// <summary>
        /// Same flow as the resource overload, but it plays a URI on the music stream.
        /// </summary>
        public static bool StartPlaySound(Context context, Android.Net.Uri uri, bool looping = false, float volume = float.NaN)
        {
            StopPlaySound();
            StopVibrate();

            bool result = false;

            try
            {
                AudioManager audioManager = (AudioManager)context.GetSystemService(Context.AudioService);
                if (audioManager == null || audioManager.RingerMode == RingerMode.Normal)
                {
                    // Unlike the resource overload, this one leaves the AudioManager mode and
                    // speakerphone setting unchanged.
                    MediaPlayer mediaPlayer = MediaPlayer.Create(context, uri);
                    // fixes an issue that the incoming call ring tone would not play when either the video or audio to call has been played due to the volume
                    // control stream has changed and set to STREAM_VOICE_CALL and the AudioManager uses it.
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                    {
                        mediaPlayer.SetAudioAttributes(new AudioAttributes.Builder().SetLegacyStreamType(Android.Media.Stream.Music).Build());
                    }
                    mediaPlayer.Looping = looping;
                    mediaPlayer.SetOnCompletionListener(new MediaPlayerCompletionListener());
                    if (!float.IsNaN(volume)) mediaPlayer.SetVolume(volume, volume);
                    mediaPlayer.Start();
                    _mediaPlayer = mediaPlayer;
                }
                else if (audioManager.RingerMode == RingerMode.Vibrate)
                {
                    StartVibrate(context, looping ? 0 : -1);
                }

                result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            finally
            {
                MobileAlarmCentral.Logger.Debug($"MediaHelper {nameof(StartPlaySound)}: uri = {uri}, looping = {looping}, volume = {volume}, result = {result}", DebugOptions.Main);
            }

            return result;
        }

        /// <summary>
        /// Safe to call when nothing is playing. IllegalStateException and ObjectDisposedException
        /// are swallowed, because the completion listener may already have released this player.
        /// </summary>
        public static void StopPlaySound()
        {
            if (_mediaPlayer != null)
            {
                try
                {
                    // Stop is called only while playing. Release runs in both cases so the native
                    // player is freed.
                    if (_mediaPlayer != null && _mediaPlayer.IsPlaying)
                    {
                        _mediaPlayer?.Stop();
                    }
                    _mediaPlayer?.Release();
                }
                catch (Java.Lang.IllegalStateException) { }
                catch (ObjectDisposedException) { }
                // Cleared even when stopping throws, so the next start or stop does not touch this
                // player again.
                _mediaPlayer = null;
            }
        }

        /// <summary>
        /// Plays the device's default sound for the given type, such as ringtone or notification,
        /// under the same ringer-mode rules as StartPlaySound. Errors are only logged.
        /// </summary>
        public static void StartPlayRingtone(Context context, RingtoneType ringtoneType)
        {
            StopPlayRingtone();
            StopVibrate();

            try
            {
                AudioManager audioManager = (AudioManager)context.GetSystemService(Context.AudioService);
                if (audioManager == null || audioManager.RingerMode == RingerMode.Normal)
                {
                    Android.Net.Uri uri = RingtoneManager.GetDefaultUri(ringtoneType);
                    global::Android.Media.Ringtone ringtone = RingtoneManager.GetRingtone(context, uri);
                    ringtone.Play();
                    _ringtone = ringtone;
                }
                else if (audioManager.RingerMode == RingerMode.Vibrate)
                {
                    // Only RingtoneType.Ringtone vibrates repeatedly. Notification and alarm types
                    // vibrate the pattern once.
                    StartVibrate(context, ringtoneType == RingtoneType.Ringtone ? 0 : -1);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Stops the ringtone only if it is still playing. The field is cleared whether or not
        /// stopping throws.
        /// </summary>
        public static void StopPlayRingtone()
        {
            if (_ringtone != null)
            {
                try
                {
                    if (_ringtone != null && _ringtone.IsPlaying)
                    {
                        _ringtone?.Stop();
                    }
                }
                catch (Java.Lang.IllegalStateException) { }
                catch (ObjectDisposedException) { }
                _ringtone = null;
            }
        }

        /// <summary>
        /// repeat is the pattern index to loop from. 0 repeats forever until StopVibrate, and -1
        /// vibrates once.
        /// </summary>
        public static void StartVibrate(Context context, int repeat = -1)
        {
            if (_vibrator == null)
            {
                _vibrator = (Vibrator)context.GetSystemService(Context.VibratorService);
            }

            // Stays null on a device whose context returns no vibrator service, and then nothing
            // happens.
            if (_vibrator != null)
            {
                // fixes an issue of deprecated method
                if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
                {
                    // API 26 and later take a VibrationEffect; older versions use the pattern
                    // overload.
                    _vibrator.Vibrate(VibrationEffect.CreateWaveform(VibrationPattern, repeat));
                }
                else
                {
                    _vibrator.Vibrate(VibrationPattern, repeat);
                }
            }
        }

        /// <summary>
        /// Does nothing if StartVibrate has never run. Exceptions from Cancel are logged, not
        /// thrown.
        /// </summary>
        public static void StopVibrate()
        {
            try
            {
                _vibrator?.Cancel();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Stores the flag as the "isPlaySound" boolean extra, which IsPlaySound reads back.
        /// </summary>
        public static void SetIsPlaySound(Intent intent, bool value)
        {
            intent.PutExtra("isPlaySound", value);
        }

        public static bool IsPlaySound(Intent intent)
        {
            // An Intent without the extra counts as true, so sound plays unless a sender turned it
            // off.
            return intent.GetBooleanExtra("isPlaySound", true);
        }


    }
}
