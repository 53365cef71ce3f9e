/*
 * Passes calls through to the platform IMedia implementation. The implementation is looked up from
 * DependencyService on first use and cached in a static field. Each method forwards its arguments
 * and result unchanged, so the volume scale and discreet-mode scheduling are decided by the
 * platform code.
 */
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class MediaUtils
    {
        private static IMedia _mediaService;
        private static IMedia MediaService
        {
            get
            {
                // A null from DependencyService is not cached, so the lookup is tried again on the
                // next call. Until it succeeds, every wrapper below throws NullReferenceException.
                if (_mediaService == null)
                {
                    _mediaService = DependencyService.Get<IMedia>();
                }
                return _mediaService;
            }
        }

        public static float GetMediaVolume()
        {
            return MediaService.MediaVolume;
        }

        public static int GetMaxMediaVolume()
        {
            return MediaService.MediaMaxVolume;
        }

        public static decimal GetMediaVolumePercentage()
        {
            return MediaService.MediaVolumePercentage;
        }

        /// <summary>
        /// Returns whatever the platform scheduler reports. The old volume is only passed through.
        /// </summary>
        public static bool SheduleDiscreetModeJob(int deadlineMinutes, int discreetModeType, int oldMediaVolume)
        {
            return MediaService.SheduleDiscreetModeJob(deadlineMinutes, discreetModeType, oldMediaVolume);
        }

        public static void CancelDiscreetModeJob()
        {
            MediaService.CancelDiscreetModeJob();
        }

        public static void SetMediaVolume(int level)
        {
            MediaService.SetMediaVolume(level);
        }

        public static void StartPlayCallSound()
        {
            MediaService.StartPlayCallSound();
        }

        public static void StopPlayCallSound()
        {
            MediaService.StopPlayCallSound();
        }
    }
}
