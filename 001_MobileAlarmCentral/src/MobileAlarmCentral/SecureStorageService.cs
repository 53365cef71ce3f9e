using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace MobileAlarmCentral
{
    public class SecureStorageService : ISecureStorageService
    {
        /// <summary>
        /// Device id, email and host name survive a plain Clear, so the next sign-in can reuse
        /// them.
        /// </summary>
        private List<SecureStorageKeysEnum> _protectedKeys = new List<SecureStorageKeysEnum>
        {
            SecureStorageKeysEnum.DevicePseudoIdKey,
            SecureStorageKeysEnum.UserEmailKey,
            SecureStorageKeysEnum.HostNameKey,
        };

        /// <summary>
        /// Keys removed only when Clear is called with isClearMore.
        /// </summary>
        private List<SecureStorageKeysEnum> _clearMoreKeys = new List<SecureStorageKeysEnum>
        {
            SecureStorageKeysEnum.UserEmailKey,
        };

        /// <summary>
        /// Get value from SecureStorage by Key
        /// </summary>
        /// <param name="key">SecureStorage key</param>
        /// <returns>SecureStorage value</returns>
        public async Task<string> GetValue(string key)
        {
            try
            {
                // May return null for a missing key; read failures are swallowed and give an empty
                // string.
                return await SecureStorage.GetAsync(key);
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Set value to SecureStorage by Key
        /// </summary>
        /// <param name="key">SecureStorage key</param>
        /// <param name="value">SecureStorage value</param>
        /// <returns>Return true if setting was successfull</returns>
        public async Task<bool> SetKeyValue(string key, string value)
        {
            try
            {
                // Failures are reported as false and never thrown.
                await SecureStorage.SetAsync(key, value);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes previously stored value from SecureStorage by Key
        /// </summary>
        /// <param name="key">SecureStorage key</param>
        public void RemoveKeyValue(string key)
        {
            SecureStorage.Remove(key);
        }

        /// <summary>
        /// Removes all values stored in SecureStorage for current app
        /// </summary>
        public void RemoveAll()
        {
            // Wipes every value of this app, including the protected keys.
            SecureStorage.RemoveAll();
        }

        // Clear Key value from application
        public void Clear(bool isClearMore = false)
        {
            foreach (var key in SecureStorageKeys.Keys.Keys)
            {
                // With isClearMore, the email is removed even though it is also protected; other
                // protected keys always stay.
                if (isClearMore && _clearMoreKeys.Contains(key))
                {
                    SecureStorage.Remove(SecureStorageKeys.Keys[key]);
                }
                else if (!_protectedKeys.Contains(key))
                {
                    SecureStorage.Remove(SecureStorageKeys.Keys[key]);
                }
            }
        }

        /// <summary>
        /// If value doesn't exist, set it to value
        /// </summary>
        /// <param name="key">SecureStorage key</param>
        /// <param name="value">SecureStorage value</param>
        /// <returns>Value</returns>
        public async Task<string> GetOrSetValue(string key, string value)
        {
            // Check stored value
            var existingValue = await GetValue(key);

            //If empty
            if (string.IsNullOrEmpty(existingValue))
            {
                // Store value
                await SetKeyValue(key, value);
            }

            //If empty return value
            return string.IsNullOrEmpty(existingValue) ? value : existingValue;
        }

        /// <summary>
        /// Returns SAToken from SecureStorage, null if payload is empty
        /// </summary>
        /// <returns>SAToken</returns>
        public async Task<SAToken?> GetToken()
        {
            // Empty payload, a missing key or a failed read all give null.
            var payload = await GetValue(SecureStorageKeys.Keys[SecureStorageKeysEnum.UnityTokenKey]);
            return string.IsNullOrEmpty(payload) ? null : SAToken.FromJson(payload);
        }

        /// <summary>
        /// Returns SAUserDetailsDto from SecureStorage, null if payload is empty
        /// </summary>
        /// <returns>SAUserDetailsDto</returns>
        public async Task<SAUserDetailsDto?> GetUserDetails()
        {
           var payload = await GetValue(SecureStorageKeys.Keys[SecureStorageKeysEnum.UserDetailsKey]);
            return string.IsNullOrEmpty(payload) ? null : SAUserDetailsDto.FromJson(payload);
        }
        
        /// <summary>
        /// Returns SAUserResidencyDto from SecureStorage, null if payload is empty
        /// </summary>
        /// <returns>SAUserResidencyDto</returns>
        public async Task<SAUserResidencyDto?> GetResidency()
        {
            var payload = await GetValue(SecureStorageKeys.Keys[SecureStorageKeysEnum.UserResidencyKey]);
            return string.IsNullOrEmpty(payload) ? null : SAUserResidencyDto.FromJson(payload);
        }
    }
}
