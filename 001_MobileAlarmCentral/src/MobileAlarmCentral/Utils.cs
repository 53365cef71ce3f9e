/*
 * Holds app-wide constants: notification channel and id values, preference keys, event names, log
 * file names and date formats. It also provides static helpers. These look up platform services
 * lazily, load the help article index for the current language, keep a per-install device id,
 * report version strings and test whether a host is reachable. PingHost and its callback share a
 * static event and flag, so one call must finish before the next starts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MobileAlarmCentral.Resx;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace MobileAlarmCentral
{
    public static class Utils
    {
        public static readonly string NotificationChannelId = "veltelio_background_default_channel";
        public static readonly string NotificationChannelIdNoSound = "veltelio_background_default_channel_nosound";
        public static readonly string NotificationChannelIdNoSoundNoVibration = "veltelio_background_default_channel_nosound_novibration";
        public static readonly int SystemNotificationId = 1;
        public static readonly int FirebaseNotificationId = 2;
        public static readonly int BackgroundServiceId = 3;
        public static readonly int SipCallNotificationId = 4;
        public static readonly string SharedPrefsSettingsDiscreet = "settings_discreet_mode";
        public static readonly string SharedPrefsSheduledDiscreetTime = "sheduled_discreet_time";
        public static readonly string SharedPrefsSheduledOldMediaVolume = "sheduled_discreet_old_media_volume";
        public static readonly string SipInviteAnswered = "sip_invite_answered";
        public static readonly string SipInviteIncoming = "sip_invite_incoming";
        public static readonly string SipInviteClosed = "sip_invite_closed";
        public static readonly string SipSessionProgress = "sip_session_progress";
        public static readonly string NotificationEventId = "veltelio_pocket_event_id";
        public static readonly string ClientIdentifierSelf = "self";
        public static readonly string DeviceLogFileName = "MacDevice.log";
        public static readonly string FatalLogFileName = "Fatal.log";
        public static readonly string NudgeEvent = "NudgeEventChangedNotification";
        /// <summary>
        /// In a .NET custom format "/" is the culture's date separator, so this may print "05.03
        /// 14:07:09" rather than "05/03 14:07:09" under some cultures.
        /// </summary>
        public static readonly string DateTimeFormat = "dd/MM HH:mm:ss";
        public static readonly string DateTimeFormat2 = "HH:mm dd.MM.yyyy";
        public static readonly string DateTimeFormat3 = "dd.MM.yyyy HH:mm";
        /// <summary>
        /// "MMM" gives the culture's abbreviated month name.
        /// </summary>
        public static readonly string DateTimeFormat4 = "HH:mm, dd. MMM.";
        public static readonly string TimeFormat = "HH:mm";

        public const string HelpStructureJsonFileName = "structure.json";
        public const string HelpFolder = "help";        
        public const string VeltelioLearnUrl = "http://learn.example";

        /// <summary>
        /// Preference key under which the generated device id is kept across launches.
        /// </summary>
        private static readonly string _uuidPreferenceKey = "veltelio_uuid_randomuuid";
        private static string _deviceId;
        /// <summary>
        /// Starts unsignalled. PingHost resets it before each attempt and OnTcpConnected sets it.
        /// </summary>
        private static ManualResetEvent _threadSynchObject = new ManualResetEvent(false);
        private static bool _isSocketConnected;
        private static INativeHealthCareService _nativeService;
        private static ISip _sipService;

        /// <summary>
        /// The service is looked up on first access and cached. A null result is not cached, so the
        /// lookup repeats on the next access.
        /// </summary>
        public static INativeHealthCareService NativeService
        {
            get
            {
                if (_nativeService == null)
                {
                    _nativeService = DependencyService.Get<INativeHealthCareService>();
                }
                return _nativeService;
            }
        }

        public static ISip SipService
        {
            get
            {
                if (_sipService == null)
                {
                    _sipService = DependencyService.Get<ISip>();
                }
                return _sipService;
            }
        }

        /// <summary>
        /// Stays null until GetHelpArticles parses an index. A failed load leaves the previous
        /// value in place.
        /// </summary>
        public static List<HelpArticle> HelpArticles;
        public static void GetHelpArticles()
        {
            IAssetStream service = DependencyService.Get<IAssetStream>();
            IBaseUrl baseUrlService = DependencyService.Get<IBaseUrl>();

            string cultureLanguageTwoLetter = AppResources.Culture.TwoLetterISOLanguageName;
            string baseUrlPath = baseUrlService.Get();
            string resourcesText = string.Empty;

            bool fileExists = true;
            // Android checks for the language folder through the asset service. Other platforms
            // check for the structure file with a relative disk path. When it is missing the code
            // falls back to "en" without checking that folder.
            if (Device.RuntimePlatform == Device.Android)
                fileExists = service.IsFileExists(Path.Combine(HelpFolder, cultureLanguageTwoLetter));
            else
                fileExists = File.Exists(Path.Combine(HelpFolder, cultureLanguageTwoLetter, HelpStructureJsonFileName));

            if (!fileExists)
                cultureLanguageTwoLetter = "en";

            var baseUrl = Path.Combine(baseUrlPath, HelpFolder, cultureLanguageTwoLetter);

            // Platforms other than Android and iOS leave resourcesText empty, so HelpArticles is
            // not touched.
            if (Device.RuntimePlatform == Device.Android)
                resourcesText = service.ReadToEnd(Path.Combine(HelpFolder, cultureLanguageTwoLetter, HelpStructureJsonFileName));
            else if (Device.RuntimePlatform == Device.iOS)
                resourcesText = File.ReadAllText(Path.Combine(baseUrl, HelpStructureJsonFileName));

            if (!string.IsNullOrEmpty(resourcesText))
            {
                // A parse failure is swallowed, and HelpArticles keeps its earlier value.
                try
                {
                    var list = JsonConvert.DeserializeObject<List<HelpArticle>>(resourcesText);
                    // Each article's HtmlPage is made absolute under the language folder. For
                    // example, base ".../help/en" and page "a.html" give ".../help/en/a.html".
                    list?.ForEach(ha => ha.HtmlPage = baseUrl + '/' + ha.HtmlPage);
                    HelpArticles = list;
                }
                catch (Exception)
                {
                }
            }
        }

        public static string DeviceId()
        {
            if (_deviceId != null) return _deviceId;

            _deviceId = Preferences.Get(_uuidPreferenceKey, string.Empty);

            // A missing preference comes back as the empty default. In that case a new GUID is
            // made and stored, and later launches read it back.
            if (string.IsNullOrEmpty(_deviceId))
            {
                _deviceId = Guid.NewGuid().ToString();
                Preferences.Set(_uuidPreferenceKey, _deviceId);
            }

            return _deviceId;
        }

        public static Environment.SpecialFolder SpecialFolder
        {
            get
            {
                // Android uses MyDocuments, and every other platform uses Resources.
                return Device.RuntimePlatform == Device.Android ? Environment.SpecialFolder.MyDocuments : Environment.SpecialFolder.Resources;
            }
        }

        public static string AppVersion()
        {
            // Android reports VersionString and other platforms report BuildString, so
            // AppShortVersion trims whichever one applies.
            return Device.RuntimePlatform == Device.Android ? AppInfo.VersionString : AppInfo.BuildString;
        }

        public static string AppShortVersion
        {
            get
            {
                // Drops the last dot-separated part, so "2.4.17" becomes "2.4". A value with no
                // dot makes LastIndexOf return -1, and Substring then throws
                // ArgumentOutOfRangeException.
                return AppVersion().Substring(0, AppVersion().LastIndexOf("."));
            }
        }

        /// <summary>
        /// The connect happens synchronously: Connect blocks the caller and the returned task is
        /// already complete. Only SocketException is logged, other exceptions just give false, and
        /// the client is closed in finally.
        /// </summary>
        public static async Task<bool> PingHostAsync(string hostUri, int portNumber, int timeout = 1000)
        {
            System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient();
            try
            {
                client.SendTimeout = timeout;
                client.ReceiveTimeout = timeout;
                client.Connect(hostUri, portNumber);
                if (client.Connected) return true;
            }
            catch (System.Net.Sockets.SocketException)
            {
                BackLog.AddBackLog("Error pinging host:'" + hostUri + ":" + portNumber.ToString() + "'");
            }
            catch (Exception) { }
            finally { client.Close(); }
            return false;
        }

        /// <summary>
        /// Returns false when there is no token. Otherwise it connects to the token's host, on the
        /// port its host name carries ("host:port") or else port 80, and waits up to 3 s. On
        /// timeout the result is false. The client is closed either way. The time of the test is
        /// recorded before connecting.
        /// </summary>
        public static bool PingHost()
        {
            if (App.Token == null) return false;
            BackLog.LastTcpTest = "Siste test " + DateTime.Now.ToString(Utils.DateTimeFormat);
            // The reset must come before BeginConnect, so a signal left over from an earlier call
            // cannot satisfy this wait.
            _threadSynchObject.Reset();
            System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient();
            bool result = false;
            // Splits "host:port" into two parts. A port that is not an integer makes int.Parse
            // throw FormatException out of this method.
            var hostAndPort = App.Token.Hostname.Split(':');
            client.BeginConnect(hostAndPort[0], hostAndPort.Length > 1 ? int.Parse(hostAndPort[1]) : 80, new AsyncCallback(OnTcpConnected), client);
            // The flag is read only if the callback signalled in time. On timeout the result stays
            // false, even if the connect succeeds later.
            if (_threadSynchObject.WaitOne(3000, false)) result = _isSocketConnected;
            client.Close();
            return result;
        }

        private static void OnTcpConnected(IAsyncResult asyncresult)
        {
            try
            {
                // The flag is cleared first so that a failed attempt never leaves an earlier
                // success in place.
                _isSocketConnected = false;
                System.Net.Sockets.TcpClient client = asyncresult.AsyncState as System.Net.Sockets.TcpClient;
                // A client that has already been closed, as after a timeout in PingHost, has no
                // socket, so the flag stays false.
                if (client.Client != null) 
                { 
                    client.EndConnect(asyncresult); _isSocketConnected = true; 
                }
            }
            catch (Exception)
            {
                _isSocketConnected = false;
            }
            finally
            {
                // The event is always signalled, so PingHost's wait ends as soon as the attempt
                // finishes, whether it succeeded or failed.
                _threadSynchObject.Set();
            }
        }

        public static bool IsConnected()
        {
            // Internet, Local and ConstrainedInternet count as connected, while None and Unknown
            // do not. Local means local-network access only, so true here does not promise the
            // internet is reachable.
            NetworkAccess current = Connectivity.NetworkAccess;
            return current == NetworkAccess.Internet || current == NetworkAccess.Local || current == NetworkAccess.ConstrainedInternet;
        }
    }
}
