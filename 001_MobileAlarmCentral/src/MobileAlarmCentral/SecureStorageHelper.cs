/*
 * Keeps app settings on the device: three yes/no flags in Preferences, each defaulting to false,
 * and the SIP device's name, secret, server host, port and transport in SecureStorage. Each SIP
 * value sits under its own key. Reading builds a SipDevice from five separate lookups, and saving
 * or removing touches all five keys.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Veltelio;
using Veltelio.UnityWebService.Client;
using Xamarin.Essentials;

namespace MobileAlarmCentral
{
    public class SecureStorageHelper
    {
        private const string SipDeviceNameKey = "SipDeviceName";
        private const string SipDeviceSecretKey = "SipDeviceSecret";
        private const string SipServerHostKey = "SipServerHost";
        private const string SipServerPortKey = "SipServerPort";
        private const string SipServerTransportKey = "SipServerTransport";
        private const string IsBasicSetupSavedKey = "IsBasicSetupSaved";
        private const string IsLocationPermissionGrantedKey = "IsLocationPermissionGranted";
        public const string IsReportWrongPositionPermissionGrantedKey = "IsReportWrongPermissionGranted";

        public static bool IsReportWrongPositionPermissionGranted
        {
            get => Preferences.Get(IsReportWrongPositionPermissionGrantedKey, false);
            set => Preferences.Set(IsReportWrongPositionPermissionGrantedKey, value);
        }

        public static bool IsLocationPermissionGranted
        {
            get => Preferences.Get(IsLocationPermissionGrantedKey, false);
            set => Preferences.Set(IsLocationPermissionGrantedKey, value);
        }

        public static bool IsBasicSetupSaved
        {
            get => Preferences.Get(IsBasicSetupSavedKey, false);
            set => Preferences.Set(IsBasicSetupSavedKey, value);
        }

        public static async Task<string> RetrieveStringAsync(string title)
        {
            // A missing key comes back as null and is turned into an empty string, so callers test
            // the value with IsNullOrEmpty.
            var value = await SecureStorage.GetAsync(title).ConfigureAwait(false);
            return value ?? string.Empty;
        }

        public static async Task<SipDevice> GetSipDeviceAsync()
        {
            var deviceName = await RetrieveStringAsync(SipDeviceNameKey).ConfigureAwait(false);
            var deviceSecret = await RetrieveStringAsync(SipDeviceSecretKey).ConfigureAwait(false);
            var deviceHost = await RetrieveStringAsync(SipServerHostKey).ConfigureAwait(false);
            var devicePort = await RetrieveStringAsync(SipServerPortKey).ConfigureAwait(false);
            var transport = await RetrieveStringAsync(SipServerTransportKey).ConfigureAwait(false);

            // Udp is used when no transport is stored or the stored text is not an SipTransport
            // name; this Enum.TryParse call is case-sensitive.
            var sipTransport = SipTransport.Udp;
            if (Enum.TryParse(transport, out SipTransport parsedTransport))
            {
                sipTransport = parsedTransport;
            }

            // The transport is not required. A device is built only when the name, secret, host
            // and port are all non-empty; otherwise the result is null, for example when just the
            // port is missing.
            if (!string.IsNullOrEmpty(deviceName) && !string.IsNullOrEmpty(deviceSecret) &&
                !string.IsNullOrEmpty(deviceHost) && !string.IsNullOrEmpty(devicePort))
            {
                return new SipDevice(deviceName, deviceSecret, deviceHost, devicePort, sipTransport);
            }
            return null;
        }

        /// <summary>
        /// A null device removes every stored credential value.
        /// </summary>
        public static async Task SaveSipDeviceAsync(SipDevice device)
        {
            if (device == null)
            {
                RemoveSipData();
                return;
            }
            // Values are written one at a time, so a failure part way through leaves the earlier
            // keys written and the later ones as they were.
            await SecureStorage.SetAsync(SipDeviceNameKey, device?.DeviceName).ConfigureAwait(false);
            await SecureStorage.SetAsync(SipDeviceSecretKey, device?.DeviceSecret).ConfigureAwait(false);
            await SecureStorage.SetAsync(SipServerHostKey, device?.SipServerHost).ConfigureAwait(false);
            await SecureStorage.SetAsync(SipServerPortKey, device?.SipServerPort).ConfigureAwait(false);
            // The transport is stored as its enum name, which is the form Enum.TryParse reads back
            // in GetSipDeviceAsync.
            await SecureStorage.SetAsync(SipServerTransportKey, device?.Transport.ToString()).ConfigureAwait(false);
        }

        public static async Task<bool> IsSipDeviceExists()
        {
            // Returns true only when all four required values are present, the same test that
            // GetSipDeviceAsync applies.
            var device = await GetSipDeviceAsync().ConfigureAwait(false);
            return device != null;
        }

        public static void RemoveSipData()
        {
            // Removes the same five keys that SaveSipDeviceAsync writes; the three Preferences
            // flags are kept.
            new List<string>
            {
                SipDeviceNameKey,
                SipDeviceSecretKey,
                SipServerHostKey,
                SipServerPortKey,
                SipServerTransportKey
            }.ForEach(x =>
            {
                SecureStorage.Remove(x);
            });
        }
    }
}
