/*
 * Creating the main view model marks the healthcare client as awake and subscribes the app client
 * when one exists. It then walks through the start-up permission prompts on the main thread:
 * location (only when geo position reporting is on and not yet accepted), SIP on Android, and
 * battery optimization.
 */
using System;
using System.ComponentModel.Design;
using Microsoft.AppCenter.Crashes;
using MobileAlarmCentral.Resx;
using Newtonsoft.Json;
using Veltelio;
using Veltelio.UnityWebService.Client;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using IMessagingCenter = Xamarin.Forms.IMessagingCenter;
using static MobileAlarmCentral.Utils;

namespace MobileAlarmCentral
{
    public class MainViewModel : BaseViewModel
    {
        public MainViewModel()
        {
            HealthcareClient.IsSleeping = false;
            
            App.Client?.Subscribe();
            
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (IsReportGeoPosition && !SecureStorageHelper.IsLocationPermissionGranted)
                {
                    // Declining returns from the whole lambda, so the SIP and battery optimization
                    // requests below are also skipped on that start.
                    if(!await DisplayYesNoMessageAsync(AppResources.LocationPermissionHeader,
                        AppResources.LocationPermission,
                        AppResources.LocationPermissionButton,
                        AppResources.Dismiss))
                        return;
                    
                    // The flag is stored before the OS request, so this in-app prompt is not shown
                    // again even if the OS permission is then denied.
                    SecureStorageHelper.IsLocationPermissionGranted = true;
                    
                    var locationPermissionStatus = await PermissionsHelper.CheckAndRequestLocationPermission();
                    if (locationPermissionStatus != PermissionStatus.Granted)
                    {
                        NativeService.RequestLocationSettings();    
                    }

                    // Position updates are started whether or not the OS permission was granted.
                    NativeService.StartServicePositionUpdate();
                }

                //check sip
                if(Device.RuntimePlatform == Device.Android)
                    await PermissionsHelper.CheckAndRequestSipPermission();

                //check ignore battery optimization
                NativeService.RequestBatteryOptimizationPermission();
            });
        }        
    }
}
