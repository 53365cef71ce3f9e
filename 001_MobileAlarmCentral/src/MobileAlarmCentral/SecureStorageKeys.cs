using System.Collections.Generic;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Every key carries the same prefix and version suffix, so changing Version makes all
    /// previously stored values unreachable.
    /// </summary>
    public static class SecureStorageKeys
    {
        // Making it possible to change keys through version parameter. Which will drop all stored tokens. Making it possible to switch dev/prod or prod/prod.
        public static readonly string Version = "v1.0";
        private static readonly string prefix = "traffic_server_";
        /// <summary>
        /// Example: UnityTokenKey becomes "traffic_server_unity_token_v1.0".
        /// </summary>
        private static readonly string siffix = "_" + Version;

        public static readonly Dictionary<SecureStorageKeysEnum, string> Keys = new Dictionary<SecureStorageKeysEnum, string>
    {
        { SecureStorageKeysEnum.DevicePseudoIdKey, prefix+"device_pseudo_id" + siffix },
        { SecureStorageKeysEnum.UnityTokenKey, prefix+"unity_token" + siffix },
        { SecureStorageKeysEnum.UserDetailsKey, prefix+"user_details" + siffix },
        { SecureStorageKeysEnum.UserResidencyKey, prefix+"user_residency" + siffix },
        { SecureStorageKeysEnum.UserEmailKey, prefix+"user_email" + siffix },
        { SecureStorageKeysEnum.HostNameKey, prefix+"hostname" + siffix },
    };
    }
}
