/*
 * Asks the user for location, microphone and camera access, and logs any exception through
 * Logger.Debug instead of throwing it.
 */
using System;
using System.Threading.Tasks;
using Veltelio;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class PermissionsHelper
    {
        /// <summary>
        /// Asks for always-on location first; if that is refused on Android 11 or later, it asks
        /// for while-in-use access instead. It returns the last status obtained, or Unknown if the
        /// first request threw.
        /// </summary>
        public static async Task<PermissionStatus> CheckAndRequestLocationPermission()
        {
            var status = PermissionStatus.Unknown;
            try
            {
                status = await Permissions.RequestAsync<Permissions.LocationAlways>();
                if (status != PermissionStatus.Granted)
                {
                    if (Device.RuntimePlatform == "Android" && DeviceInfo.Version.Major >= 11)
                    {
                        status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.ToString(), DebugOptions.App);
            }

            return status;
        }

        public static async Task CheckAndRequestSipPermission()
        {
            try
            {
                // Each permission is requested a second time when the first answer is not Granted,
                // and neither result is returned to the caller.
                if (await Permissions.RequestAsync<Permissions.Microphone>() != PermissionStatus.Granted)
                {
                    await Permissions.RequestAsync<Permissions.Microphone>();
                }

                if (await Permissions.RequestAsync<Permissions.Camera>() != PermissionStatus.Granted)
                {
                    await Permissions.RequestAsync<Permissions.Camera>();
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.ToString(), DebugOptions.App);
            }
        }
    }
}
