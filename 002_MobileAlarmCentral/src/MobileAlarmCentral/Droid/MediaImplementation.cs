/*
 * Exposes the music stream volume through AudioManager and drives a discreet mode that mutes
 * media, changes the ringer mode and schedules a job through NativeHealthcareClient. Scheduling
 * needs notification policy access: without it, the settings screen is opened and false is
 * returned, and nothing is changed. The previous media volume is only handed to the scheduled job.
 * CancelDiscreetModeJob restores the normal ringer and cancels jobs but does not set the media
 * volume itself.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.Util;
using EvneRex;
using System;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(MobileAlarmCentral.Droid.MediaImplementation))]
namespace MobileAlarmCentral.Droid
{
    public class MediaImplementation : IMedia
    {
        private AudioManager _audioManager;

        public MediaImplementation()
        {
            _audioManager = (AudioManager)Application.Context.GetSystemService(Context.AudioService);
        }

        public float MediaVolume
        {
            get { return (_audioManager.GetStreamVolume(Stream.Music)); }
        }

        public int MediaMaxVolume
        {
            get { return (_audioManager.GetStreamMaxVolume(Stream.Music)); }
        }

        public decimal MediaVolumePercentage
        {
            get
            {
                // Gives a fraction from 0 to 1, not a percentage: a volume of 6 with a maximum of
                // 15 yields 0.4.
                return Decimal.Divide(_audioManager.GetStreamVolume(Stream.Music), _audioManager.GetStreamMaxVolume(Stream.Music));
            }
        }

        public void SetMediaVolume(int level)
        {
            // Flags 0 changes the volume without showing the system volume UI.
            _audioManager.SetStreamVolume(Stream.Music, level, 0);
        }

        public bool SheduleDiscreetModeJob(
            int deadlineMinutes,
            int discreetModeType,
            int oldMediaVolume
            )
        {
            var notificationService = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
            // Checked before any volume or ringer change, so a false return leaves the device
            // settings untouched.
            if (!notificationService.IsNotificationPolicyAccessGranted)
            {
                Intent intent = new Intent(Android.Provider.Settings.ActionNotificationPolicyAccessSettings);
                intent.AddFlags(ActivityFlags.NewTask);
                Android.App.Application.Context?.StartActivity(intent);                
                return false;
            }

            SetMediaVolume(0);
            // discreetModeType 0 selects vibrate; any other value selects silent.
            NativeHealthcareClient.SetRingerMode(discreetModeType == 0 ? RingerMode.Vibrate : RingerMode.Silent);
            // When the service is not ready, no job is scheduled, yet true is still returned with
            // media muted and the ringer changed.
            if (HealthcareService.IsReady())
            {
                NativeHealthcareClient.ScheduleJob( deadlineMinutes, oldMediaVolume);
            }
            return true;
        }

        public void CancelDiscreetModeJob()
        {
            NativeHealthcareClient.SetRingerMode(RingerMode.Normal);
            NativeHealthcareClient.CancelJobs();
        }

        public void StartPlayCallSound()
        {
            MediaHelper.StartPlayCallSound(Application.Context, false);
        }

        public void StopPlayCallSound()
        {
            MediaHelper.StopPlayCallSound();
        }
    }
}
