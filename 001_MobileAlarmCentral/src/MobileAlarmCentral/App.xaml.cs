using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MobileAlarmCentral.Resx;
using Newtonsoft.Json;
using Veltelio;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The application: its resources (App.xaml), the session state every screen shares, and the
    /// choice of first screen. A stored login resumes to MainPage; otherwise the basic setup runs
    /// until it is saved, then the login page.
    /// </summary>
    public partial class App : Application
    {
        #region Session

        /// <summary>
        /// The signed-in alarm client; null while signed out.
        /// </summary>
        public static HealthcareClient Client { get; set; }

        public static Token Token { get; set; }

        /// <summary>
        /// The stored login row of the session.
        /// </summary>
        public static Login Login { get; set; }

        public static GetUserDetailsResponse User { get; set; }

        /// <summary>
        /// The trackers the user carries.
        /// </summary>
        public static List<UserSiteDeviceItem> AssignedDevices { get; set; }

        /// <summary>
        /// The user's primary zone on the site; cleared when the site or role changes and filled
        /// again from the site info.
        /// </summary>
        public static ZoneInfoDto PrimaryZone { get; set; }

        /// <summary>
        /// The site's name, shown when there is no primary zone.
        /// </summary>
        public static string SiteName { get; set; }

        public static ICollection<JournalSiteConfigEntry> JournalSiteConfig { get; set; }

        public static GetSiteEventConfigResponse SiteEventConfig { get; set; }

        /// <summary>
        /// The alarm whose details were loaded last.
        /// </summary>
        public static Guid? EventId { get; set; }

        /// <summary>
        /// Lists kept between visits to the residents and service recipient pages.
        /// </summary>
        public static List<ResidentsZoneViewModel> ResidentsZoneViewModels { get; set; }

        public static List<ServiceRecipientZoneViewModel> ServiceRecipientZoneViewModels { get; set; }

        /// <summary>
        /// Sent with the next page-view record, then cleared.
        /// </summary>
        public static string TelemetryUri { get; set; }

        public static string TelemetryDetails { get; set; }

        #endregion

        #region Device

        /// <summary>
        /// The system proxy; null when none is configured.
        /// </summary>
        public static string ProxyHost { get; set; }

        public static string ProxyPort { get; set; }

        /// <summary>
        /// Whether PushToken has been registered with the server.
        /// </summary>
        public static bool IsPushTokenSent { get; set; }

        public static string PushToken { get; set; }

        /// <summary>
        /// The server certificates the client trusts, shown on the authentication data page.
        /// </summary>
        public static X509Certificate2 VeltelioCertificate { get; set; }

        public static DateTime VeltelioCertificateExpirationDate { get; set; }

        public static X509Certificate2 OldVeltelioCertificate { get; set; }

        public static DateTime OldVeltelioCertificateExpirationDate { get; set; }

        /// <summary>
        /// Set while logging off, so a SIP registration change does not start a reconnect.
        /// </summary>
        public static bool IsExiting { get; set; }

        #endregion

        public App()
        {
            InitializeComponent();

            // The strings and the help index follow the device language, as the XAML
            // translations do.
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                var localize = DependencyService.Get<ILocalize>();
                AppResources.Culture = localize.GetCurrentCultureInfo();
                localize.SetLocale(AppResources.Culture);
            }

            // Shown until the stored login has been checked.
            MainPage = new SplashPage();

            Utils.GetHelpArticles();

            // An incoming SIP call opens the call page over whatever is shown; the sender is the
            // caller's name.
            MessagingCenter.Subscribe<object, long>(this, Utils.SipInviteIncoming, (sender, sessionId) =>
                Device.BeginInvokeOnMainThread(() => MainPage.Navigation.PushModalAsync(new CallPage(sender as string, sessionId, true))));

            _ = StartAsync();
        }

        /// <summary>
        /// A stored login needs a saved basic setup, so before that the login table is not read.
        /// </summary>
        private async Task StartAsync()
        {
            var isLoggedIn = false;
            try
            {
                isLoggedIn = SecureStorageHelper.IsBasicSetupSaved && await Utils.NativeService.IsUserLoggedIn().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogDetails("Stored login check failed: " + ex.Message);
            }

            if (isLoggedIn)
            {
                // The user's details are not stored with the login, so the menu gets them again.
                try
                {
                    User = await Client.GetUserDetailsAsync("sites,equippeddevices", null, CancellationToken.None).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    BackLog.AddBackLogDebug(ex.ToString());
                    // The server no longer accepts the stored token: the user logs in again.
                    if (ex is ApiException apiException && apiException.StatusCode == 401)
                    {
                        await NavigateToLogin(true);
                        return;
                    }
                }

                Device.BeginInvokeOnMainThread(() => MainPage = new MainPage());
            }
            else
                SetLoginMainPage();
        }

        /// <summary>
        /// Builds the session from App.Login and App.Token after they have been read from the
        /// stored login row: the alarm client, and the site event configuration and assigned
        /// devices kept with the row.
        /// </summary>
        public static void InitVeltelioClients()
        {
            Client = new HealthcareClient(Token, Login.ReceiveAlarmsFromMultipleLocations, Login.Telephone);

            if (!string.IsNullOrEmpty(Login.SiteEventConfig))
                SiteEventConfig = JsonConvert.DeserializeObject<GetSiteEventConfigResponse>(Login.SiteEventConfig);

            if (!string.IsNullOrEmpty(Login.AssignedDevices))
                AssignedDevices = JsonConvert.DeserializeObject<List<UserSiteDeviceItem>>(Login.AssignedDevices);
        }

        /// <summary>
        /// Shows the basic setup until it has been saved, then the login page. Both sit in a
        /// navigation page, which they hide, so they can open help and web pages. Callable from
        /// any thread.
        /// </summary>
        public static void SetLoginMainPage()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Current.MainPage = SecureStorageHelper.IsBasicSetupSaved
                    ? new NavigationPage(new LoginPage())
                    : new NavigationPage(new BasicSetupPage());
            });
        }

        /// <summary>
        /// Logs off: stops the background service and its SIP registration, revokes the token
        /// unless the server has already dropped it, forgets the stored login and the session, and
        /// shows the login page. The last user name stays for the next login.
        /// </summary>
        public static async Task NavigateToLogin(bool isTokenExpired)
        {
            IsExiting = true;
            try
            {
                Utils.NativeService.StopService();

                if (!isTokenExpired && Client != null)
                {
                    try
                    {
                        await Client.DeleteTokenAsync();
                    }
                    catch (Exception ex)
                    {
                        BackLog.AddBackLogDebug($"{nameof(App)}.{nameof(NavigateToLogin)}: Calling client.{nameof(Client.DeleteTokenAsync)}() failed {ex.Message}");
                    }
                }

                await DbHelper.Connection.DeleteAllAsync<Login>();

                Client = null;
                Token = null;
                Login = null;
                User = null;
                AssignedDevices = null;
                PrimaryZone = null;
                SiteName = null;
                JournalSiteConfig = null;
                SiteEventConfig = null;
                EventId = null;
                ResidentsZoneViewModels = null;
                ServiceRecipientZoneViewModels = null;

                SetLoginMainPage();
            }
            finally
            {
                IsExiting = false;
            }
        }
    }
}
