/*
 * Declares what the shared code needs from each platform: control of the background service and
 * position updates, showing and hiding notifications, placing calls and installing packages, and
 * asking for permissions and settings. It also reports whether a user is logged in and how many
 * jobs are pending.
 */
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The platform's background service, notifications and device actions; reached through
    /// Utils.NativeService.
    /// </summary>
    public interface INativeHealthCareService
    {
        void StartService();

        void StopService();

        void KeepAlive();

        void StartTrafficServerClientIfNeeded();

        void ShowNetworkConnectionProblemNotification();

        void HideNotification(int notificationId);

        void PlayNetworkConnectedSound();

        void InitPushNotifications();

        void CallNumber(string number, string displayName);

        void InstallApk(string filePath);

        void RequestBatteryOptimizationPermission();

        void RequestLocationSettings();

        void StartServicePositionUpdate();

        Task<bool> IsUserLoggedIn();

        int PendingJobsCount();
    }
}
