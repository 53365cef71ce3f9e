namespace MobileAlarmCentral
{
    /// <summary>
    /// Media volume and discreet mode of the device; MediaUtils reaches the platform
    /// implementation through DependencyService.
    /// </summary>
    public interface IMedia
    {
        float MediaVolume { get; }

        int MediaMaxVolume { get; }

        decimal MediaVolumePercentage { get; }

        void SetMediaVolume(int level);

        bool SheduleDiscreetModeJob(int deadlineMinutes, int discreetModeType, int oldMediaVolume);

        void CancelDiscreetModeJob();

        void StartPlayCallSound();

        void StopPlayCallSound();
    }
}
