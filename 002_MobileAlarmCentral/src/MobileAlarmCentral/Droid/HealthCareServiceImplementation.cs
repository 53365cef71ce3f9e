/*
 * Android implementation of INativeHealthCareService that forwards most calls straight to
 * NativeHealthcareClient. StartService and StopService pair the native service with SIP
 * registration on the MainActivity singleton, in mirrored order: the service starts before SIP is
 * initialised, and SIP is unregistered before the service stops. A few members work directly
 * instead: opening the location settings screen, launching position updates without waiting for
 * them, and checking login through DbHelper.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Util;
using AndroidX.Core.App;
using MobileAlarmCentral.Droid;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileAlarmCentral.Droid
{
    public class HealthCareServiceImplementation : INativeHealthCareService
    {
        public void StartService()
        {
            NativeHealthcareClient.StartService();
            // Requires the MainActivity singleton to be set, whereas StopService tolerates it
            // being null.
            MainActivity._singleton.InitSip();
        }

        public void StopService()
        {
            MainActivity._singleton?.UnregisterSip();
            NativeHealthcareClient.StopService();
        }

        public void KeepAlive()
        {
            NativeHealthcareClient.KeepAlive();
        }

        public void StartTrafficServerClientIfNeeded()
        {
            NativeHealthcareClient.StartTrafficServerClientIfNeeded();
        }

        public void ShowNetworkConnectionProblemNotification()
        {
            NativeHealthcareClient.ShowNetworkConnectionProblemNotification();
        }

        public void HideNotification(int notificationId)
        {
            NativeHealthcareClient.HideNotification(notificationId);
        }

        public void PlayNetworkConnectedSound()
        {
            NativeHealthcareClient.PlayNetworkConnectedSound();
        }
        public void InitPushNotifications()
        {
            NativeHealthcareClient.InitPushNotifications();
        }
        public void CallNumber(string number, string displayName)
        {
            NativeHealthcareClient.CallNumber(number, displayName);
        }

        public void InstallApk(string filePath)
        {
            NativeHealthcareClient.InstallApk(filePath);
        }

        public void RequestBatteryOptimizationPermission()
        {
            NativeHealthcareClient.RequestBatteryOptimizationPermission();
        }

        public void RequestLocationSettings()
        {
            var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            // NewTask is required because the activity is started from the application context,
            // which is not an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(intent);
        }

        public void StartServicePositionUpdate()
        {
            // The returned task is discarded, so this returns at once and any exception from the
            // update is not observed here.
            _ = PositionService.StartPositionUpdateAsync();
        }

        public async Task<bool> IsUserLoggedIn()
        {
            // ConfigureAwait(false) lets the rest of the method continue on any thread rather than
            // the caller's context.
            return await DbHelper.IsUserLoggedInWithVeltelioClientsInitAsync().ConfigureAwait(false);
        }

        public int PendingJobsCount()
        {
            return NativeHealthcareClient.PendingJobsCount();
        }
    }
}
