/*
 * Central app-level state: tracks app version launches, supplies a device pseudo-id kept in secure
 * storage, loads user details and active alarm events through the injected client services, and
 * holds one-shot flags that tell the News page to refresh or reload. Secure storage acts as the
 * cache, so user details come from it first and the API is called only when none are saved. API
 * failures are not thrown to callers; they set IsError and LastErrorMessage, while cancellations
 * return quietly.
 */
using MobileAlarmCentral.Services;
using Veltelio.UnityWebService.VeltelioPocketClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral.Services
{
    public class AppDataService : IAppDataService
    {
        private ISecureStorageService _secureStorageService;
        private IUserClientService _userClientService;
        private IAppPropertiesService _appPropertiesService;
        private IServerClientService _serverClientService;
        private IEventClientService _eventClientService;

        private Guid _deviceId;
        private bool _isRefreshNewsUI;
        private bool _isReloadNewsUI;


        public AppDataService(ISecureStorageService secureStorageService, IUserClientService userClientService,
                                    IEventClientService eventClientService, IServerClientService serverClientService,
                                    IAppPropertiesService appPropertiesService)
        {
            // VersionTracking.Track records the current version and build so the IsFirstLaunch and
            // version properties below report correctly; it runs once per service instance, at
            // construction.
            VersionTracking.Track();
            _secureStorageService = secureStorageService;
            _userClientService = userClientService;
            _eventClientService = eventClientService;
            _appPropertiesService = appPropertiesService;
            _serverClientService = serverClientService;

            GenericCellHeight = 100d;
            
        }

        public SAToken Token { get;set; }
        public string LastErrorMessage { get;set; }
        public bool IsError { get;set; }
        public double GenericCellHeight { get;set; } 



        #region App Version Properties

        public static bool IsFirstLaunchEver => VersionTracking.IsFirstLaunchEver;
        public static bool IsFirstLaunchForCurrentVersion => VersionTracking.IsFirstLaunchForCurrentVersion;
        public static bool IsFirstLaunchForCurrentBuild => VersionTracking.IsFirstLaunchForCurrentBuild;
        public static string CurrentVersion => VersionTracking.CurrentVersion;
        public static string CurrentBuild => VersionTracking.CurrentBuild;

        /// <summary>
        /// Combines version and build, for example version "1.2" and build "34" give "1.2 (34)".
        /// </summary>
        public static string CurrentFullVersion => VersionTracking.CurrentVersion + " (" + VersionTracking.CurrentBuild + ")";

        #endregion
        #region Device Properties
        public static string ClientType =>  Veltelio.UnityWebService.VeltelioPocketClient.ClientType.HealthCare.ToString();


        public static string DeviceType => Device.RuntimePlatform;




        /// <summary>
        /// The id is cached in the field after the first call, with Guid.Empty meaning "not loaded
        /// yet". A fresh Guid string is passed as the default for the pseudo-id key, and the
        /// returned string is parsed with new Guid, which throws FormatException if it is not in
        /// GUID form.
        /// </summary>
        public async Task<Guid> GetDeviceId()
        {
            if (Guid.Empty == _deviceId)
            {
                var deviceId = await _secureStorageService.GetOrSetValue(key: SecureStorageKeys.Keys[SecureStorageKeysEnum.DevicePseudoIdKey],  defaultValue: Guid.NewGuid().ToString());
                this._deviceId = new Guid(deviceId);
            }
            return this._deviceId;
        }

        public string SystemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        public async Task<SAUserDetailsDto> GetUserDetails()
        {
            return await _secureStorageService.GetUserDetails();
        }

        /// <summary>
        /// Prefers user details already saved in secure storage; only when none are saved does it
        /// call the API with the stored token, then saves the result and, if there is at least one
        /// residence, saves the first one as the residency entry. onCompletion runs only on
        /// success.
        /// </summary>
        public async Task GetUserDetailsFromApi(CancellationTokenSource cancellationTokenSource, Action onCompletion)
        {
            try
            {

                var currentToken = await _secureStorageService.GetToken();
                var savedUserDetails = await _secureStorageService.GetUserDetails();
                var userDetails = savedUserDetails ?? await _userClientService.GetUserDetailsAsync(token: currentToken, cancellationToken: cancellationTokenSource.Token);

                if (savedUserDetails == null)
                {
                    await _secureStorageService.SetKeyValue(SecureStorageKeys.Keys[SecureStorageKeysEnum.UserDetailsKey], userDetails.ToJson());
                    if (userDetails.Residences?.Count > 0)
                        await _secureStorageService.SetKeyValue(SecureStorageKeys.Keys[SecureStorageKeysEnum.UserResidencyKey], userDetails.Residences[0].ToJson());
                }

                onCompletion?.Invoke();
            }
            catch (Exception e)
            {
                // Cancellation returns without setting IsError and without calling onCompletion.
                if (e is OperationCanceledException _) return;
                IsError = true;
                LastErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// Only the News page has a flag; any other page type is ignored here and always reads back
        /// false.
        /// </summary>
        public void SetPageRefreshNeeded(SAPagesType pageType)
        {
            if (pageType == SAPagesType.News)
                this._isRefreshNewsUI = true;
        }

        /// <summary>
        /// Read-and-clear: the first call after SetPageRefreshNeeded returns true, and later calls
        /// return false until it is set again.
        /// </summary>
        public bool CheckAndResetPageRefreshNeeded(SAPagesType pageType)
        {
            var refreshState = false;
            if (pageType == SAPagesType.News && this._isRefreshNewsUI)
            {
                refreshState = true;
                this._isRefreshNewsUI = false;
            }

            return refreshState;
        }

        public void SetPageReloadNeeded(SAPagesType pageType)
        {
            if (pageType == SAPagesType.News)
                this._isReloadNewsUI = true;
        }

        public bool CheckAndResetPageReloadNeeded(SAPagesType pageType)
        {
            var reloadState = false;
            if (pageType == SAPagesType.News && this._isReloadNewsUI)
            {
                reloadState = true;
                this._isReloadNewsUI = false;
            }

            return reloadState;
        }

        /// <summary>
        /// Returns the API list, or null on both cancellation and failure; only failure sets
        /// IsError and LastErrorMessage, so callers tell the two apart by those fields.
        /// </summary>
        public async Task<List<SAAlarmDetailsDto>> GetActiveEventsFromApi(CancellationTokenSource cancellationTokenSource)
        {
            try
            {
                var token = await _secureStorageService.GetToken();
                var activeAlarms = await this._eventClientService.GetActiveEventsAsync(token: token, cancellationToken: cancellationTokenSource.Token);
                return activeAlarms;
            }
            catch (Exception e)
            {
                if (e is OperationCanceledException _) return null;
                IsError = true;
                LastErrorMessage = e.Message;
            }

            return null;
        }


        #endregion
    }
}
