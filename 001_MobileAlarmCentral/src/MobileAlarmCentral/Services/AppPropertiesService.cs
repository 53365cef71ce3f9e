/*
 * Persists simple flags in Xamarin.Forms Application.Current.Properties, mapping each enum key to
 * a fixed string and saving to disk after every change.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileAlarmCentral.Services
{
    public class AppPropertiesService : IAppPropertiesService
    {
        public AppPropertiesService()
        {
        }

        /// <summary>
        /// Returns the flag as it was before this call: the first call with isTryToSetAlso true
        /// returns false and then stores true, so later calls return true. A stored non-bool value
        /// makes the cast throw.
        /// </summary>
        public async Task<bool> IsAppInstalled(bool isTryToSetAlso = false)
        {
            object appInstalled = null;
            var wasAppInstalled = false;
            if (Application.Current.Properties.TryGetValue(GetAppPropertiesKey(AppPropertiesKey.AppInstalled), out appInstalled))
                wasAppInstalled = (bool)appInstalled;

            if (isTryToSetAlso && !wasAppInstalled)
                await SaveProperty(AppPropertiesKey.AppInstalled, true);

            return wasAppInstalled;
        }

        public async Task CleanUp()
        {
            // Only the read-articles entry is removed; the installed flag survives cleanup.
            Application.Current.Properties.Remove(GetAppPropertiesKey(AppPropertiesKey.ArticlesReadKey));
            await Application.Current.SavePropertiesAsync();
        }

        
        #region Private Methods

        private async Task SaveProperty(AppPropertiesKey key, object value)
        {
            Application.Current.Properties[GetAppPropertiesKey(key)] = value;
            await Application.Current.SavePropertiesAsync();
        }

        private string GetAppPropertiesKey(AppPropertiesKey key)
        {
            switch (key)
            {
                case AppPropertiesKey.ArticlesReadKey:
                    return "JsonEncodedReadArticlesKey";

                case AppPropertiesKey.AppInstalled:
                    return "AppInstalledKey";
            }

            // Any enum value without a case maps to this one shared key.
            return @"NotDefinedKey";
        }

        #endregion
    }
}
