/*
 * Drives the login screen. On construction it restores the last saved setup and login from the
 * local database, then asks the server for its version and, on newer servers, for a list of OpenID
 * Connect providers. LoginCommand either creates a token from the typed credentials or receives
 * one built by OpenIdLoginCommand. It then assigns role and site, fetches optional configuration,
 * and saves the result to the Login and TempLogin tables and to static App fields before replacing
 * the main page. Every command shares the inherited IsLoading flag as a guard against overlapping
 * runs, and setters also raise change notifications for the computed properties that depend on
 * them.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using Newtonsoft.Json;

using Veltelio;
using Veltelio.UnityWebService.Client;

using Xamarin.Essentials;
using Xamarin.Forms;

using MobileAlarmCentral.Resx;

using static Xamarin.Essentials.Preferences;

namespace MobileAlarmCentral
{
    public class LoginViewModel : BaseLoginViewModel
    {
        /// <summary>
        /// Callback run by IsNotReadyForLogin whenever a required field is missing; the setter
        /// ignores assigning the same delegate again.
        /// </summary>
        Action onValidation;

        public Action OnValidation
        {
            get => onValidation;
            set
            {
                if (Equals(onValidation, value))
                    return;

                onValidation = value;
                OnPropertyChanged(nameof(OnValidation));
            }
        }

        ObservableCollection<OidcProviderViewModel> oidcProviders;

        public ObservableCollection<OidcProviderViewModel> OidcProviders
        {
            get => oidcProviders;
            // Also raises IsOidcProvidersVisible, because that computed property reads this
            // collection; the only assignment is in GetOidcProvidersAsync on the main thread.
            private set
            {
                if (Equals(OidcProviders, value))
                    return;

                oidcProviders = value;
                OnPropertyChanged(nameof(IsOidcProvidersVisible));
                OnPropertyChanged(nameof(OidcProviders));
            }
        }

        string username;

        public string Username
        {
            get => username;
            set
            {
                // Ordinal comparison means a change in letter case alone still counts as a change
                // and raises a notification.
                if (string.Equals(username, value, StringComparison.Ordinal))
                    return;

                username = value;
                OnPropertyChanged(nameof(Username));
            }
        }

        string password;

        public string Password
        {
            get => password;
            set
            {
                if (string.Equals(password, value, StringComparison.Ordinal))
                    return;

                password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        string hostname;

        public string Hostname
        {
            get => hostname;
            set
            {
                if (string.Equals(hostname, value, StringComparison.Ordinal))
                    return;

                hostname = value;
                // The ShowForgotPasswordCommand and VeltelioImageLongTap getters build a new
                // Command on every read, so raising these makes bindings fetch fresh instances
                // after the host changes.
                OnPropertyChanged(nameof(ShowForgotPasswordCommand));
                OnPropertyChanged(nameof(VeltelioImageLongTap));
                OnPropertyChanged(nameof(Hostname));
            }
        }

        string telephone;

        public string Telephone
        {
            get => telephone;
            set
            {
                if (string.Equals(telephone, value, StringComparison.Ordinal))
                    return;

                telephone = value;
                OnPropertyChanged(nameof(Telephone));
            }
        }

        string deviceName;

        public string DeviceName
        {
            get => deviceName;
            set
            {
                if (string.Equals(deviceName, value, StringComparison.Ordinal))
                    return;

                deviceName = value;
                OnPropertyChanged(nameof(DeviceName));
            }
        }
        bool receiveAlarmsFromMultipleLocations;

        public bool ReceiveAlarmsFromMultipleLocations
        {
            get => receiveAlarmsFromMultipleLocations;
            set
            {
                if (receiveAlarmsFromMultipleLocations == value)
                    return;

                receiveAlarmsFromMultipleLocations = value;
                // The site entry's visibility depends on this flag, so its notification is raised
                // alongside.
                OnPropertyChanged(nameof(IsSitenameVisible));
                OnPropertyChanged(nameof(ReceiveAlarmsFromMultipleLocations));
            }
        }

        bool passwordVisibleToggled;

        public bool PasswordVisibleToggled
        {
            get => passwordVisibleToggled;
            set
            {
                if (passwordVisibleToggled == value)
                    return;

                passwordVisibleToggled = value;
                OnPropertyChanged(nameof(PasswordVisibleToggled));
            }
        }

        /// <summary>
        /// This flag and the two after it are set only by IsNotReadyForLogin; their setters are
        /// private.
        /// </summary>
        bool isUsernameError;

        public bool IsUsernameError
        {
            get => isUsernameError;
            private set
            {
                if (isUsernameError == value)
                    return;

                isUsernameError = value;
                OnPropertyChanged(nameof(IsUsernameError));
            }
        }

        bool isPasswordError;

        public bool IsPasswordError
        {
            get => isPasswordError;
            private set
            {
                if (isPasswordError == value)
                    return;

                isPasswordError = value;
                OnPropertyChanged(nameof(IsPasswordError));
            }
        }

        bool isSitenameError;

        public bool IsSitenameError
        {
            get => isSitenameError;
            private set
            {
                if (isSitenameError == value)
                    return;

                isSitenameError = value;
                OnPropertyChanged(nameof(IsSitenameError));
            }
        }
        /// <summary>
        /// Starts true so the local username/password form shows until the provider lookup reports
        /// at least one provider.
        /// </summary>
        bool isLoginVisible = true;

        public bool IsLoginVisible
        {
            get => isLoginVisible;
            private set
            {
                if (isLoginVisible == value)
                    return;

                isLoginVisible = value;
                // IsOidcProvidersVisible is computed from this flag, so it is notified too.
                OnPropertyChanged(nameof(IsOidcProvidersVisible));
                OnPropertyChanged(nameof(IsLoginVisible));
            }
        }

        /// <summary>
        /// Enum values compare by their underlying numbers. With the default Development value and
        /// single-location mode, the site field shows; once GetOidcProvidersAsync stores a version
        /// above Development, it hides regardless of location mode.
        /// </summary>
        public bool IsSitenameVisible => !ReceiveAlarmsFromMultipleLocations && UnityServerVersionCompat <= ServerVersionCompat.Development;

        /// <summary>
        /// True only when IsLoginVisible is true and the collection exists with at least one entry;
        /// a null collection gives false through the null-conditional comparison.
        /// </summary>
        public bool IsOidcProvidersVisible => IsLoginVisible && OidcProviders?.Any() == true;

        /// <summary>
        /// Stays at Development until GetOidcProvidersAsync reads the real server version, and also
        /// stays there if that lookup throws.
        /// </summary>
        ServerVersionCompat unityServerVersionCompat = ServerVersionCompat.Development;

        public ServerVersionCompat UnityServerVersionCompat
        {
            get => unityServerVersionCompat;
            private set
            {
                if (unityServerVersionCompat == value)
                    return;

                unityServerVersionCompat = value;
                OnPropertyChanged(nameof(IsSitenameVisible));
                OnPropertyChanged(nameof(UnityServerVersionCompat));
            }
        }

        public LoginViewModel()
        {
            // The task is discarded, so the constructor returns at once and the properties fill in
            // later through their change notifications.
            _ = Task.Run(async () =>
            {
                // LoginCommand clears this table before inserting, so as written here it holds the
                // single most recent successful login.
                var login = await DbHelper.Connection.Table<TempLogin>().FirstOrDefaultAsync().ConfigureAwait(false);
                
                // Picks the newest BasicSetup row by its UTC timestamp when several exist.
                var basicSetup = await DbHelper.Connection.Table<BasicSetup>()
                    .OrderByDescending(bs => bs.TimeStampUtc)
                    .FirstOrDefaultAsync().ConfigureAwait(false);

                if (basicSetup != null)
                {
                    Hostname = basicSetup.Hostname;
                    ReceiveAlarmsFromMultipleLocations = basicSetup.ReceiveAlarmsFromMultipleLocations;
                    // A missing phone number becomes an empty string rather than null.
                    Telephone = basicSetup.PhoneNumber ?? string.Empty;
                    DeviceName = basicSetup.DeviceName;
                }

                if (login != null)
                {
                    Username = login.Username;
                    // Username and site are restored, but the password is cleared so it must be
                    // typed again.
                    Password = null;
                    Sitename = login.Site;
                }

                // Runs after Hostname is restored, because GetWebClient builds its client from
                // Hostname.
                await GetOidcProvidersAsync().ConfigureAwait(false);
            });
        }

        /// <summary>
        /// Assigns all three flags on every call rather than stopping at the first failure, so each
        /// empty or whitespace-only field is marked at once. The site counts only while its field
        /// is visible. Returns true when anything is missing, after invoking OnValidation.
        /// </summary>
        bool IsNotReadyForLogin()
        {
            IsUsernameError = string.IsNullOrWhiteSpace(Username);
            IsPasswordError = string.IsNullOrWhiteSpace(Password);
            IsSitenameError = IsSitenameVisible && string.IsNullOrWhiteSpace(Sitename);

            var result = IsUsernameError || IsPasswordError || IsSitenameError;
            if (result)
                OnValidation?.Invoke();

            return result;
        }

        void AlterHostnameForLogin()
        {
            if (Hostname.StartsWith("http://"))
            {
                Hostname = Hostname.Substring("http://".Length);
            }
            else if (Hostname.StartsWith("https://"))
            {
                Hostname = Hostname.Substring("https://".Length);
            }
        }

        /// <summary>
        /// Lets an ApiException with status 404, 403, 204 or 500 pass silently, so the matching
        /// availability flag in LoginCommand stays false and login continues. Any other exception
        /// is rethrown and reaches LoginCommand's outer catch, which aborts the login. For example,
        /// a 403 from GetSiteEventConfigAsync leaves siteEventConfigAvailable false and moves on to
        /// the next fetch.
        /// </summary>
        void OnConfigException(Exception exeption)
        {
            if (exeption is ApiException apiException)
            {
                if (apiException.StatusCode != 404 && apiException.StatusCode != 403 && apiException.StatusCode != 204 && apiException.StatusCode != 500)
                    throw exeption;
            }
            else
            {
                throw exeption;
            }
        }

        /// <summary>
        /// Starts a server-side OIDC login for the chosen provider, runs the browser authentication
        /// through AuthorizeAsync, and hands the resulting token to LoginCommand.
        /// </summary>
        public ICommand OpenIdLoginCommand => new Command<GetOidcProviderResponseEntry>(async (provider) =>
        {
            if (IsLoading)
                return;

            IsLoading = true;

            try
            {
                var webClient = GetWebClient();

                // The redirect URI sent here is the callback the authenticator waits on in
                // AuthorizeAsync.
                var initiateLoginResponse = await webClient.AppTokensClient.InitiateOidcLoginRequestAsync(new InitiateOidcLoginRequest
                {
                    ProviderName = provider.ProviderName,
                    DeviceName = DeviceInfo.Name,
                    HardwareDeviceId = Utils.DeviceId(),
                    DeviceModel = DeviceInfo.Model,
                    DeviceOsVersion = DeviceInfo.VersionString,
                    DeviceType = Device.RuntimePlatform,
                    ClientType = ClientType.HealthCare.ToString(),
                    ClientVersion = Utils.AppVersion(),
                    RedirectUri = Consts.CallbackUrl
                });

                var result = await AuthorizeAsync(initiateLoginResponse);

                if (result != null)
                {
                    // The result is split at its first colon: the text before it must parse as a
                    // Guid auth code, and everything after becomes the token's next field. With no
                    // colon, IndexOf gives -1 and Substring throws; that, or a bad Guid, lands in
                    // the catch below.
                    var index = result.IndexOf(":");
                    var authCodeString = result.Substring(0, index);

                    // Must be cleared before Execute, because LoginCommand returns immediately
                    // while IsLoading is true.
                    IsLoading = false;

                    // The command's async lambda is not awaited here, so this method returns while
                    // the login continues.
                    LoginCommand.Execute(new Veltelio.Token(Hostname, string.Empty, new Guid(authCodeString), result.Substring(index + 1), string.Empty, ClientType.HealthCare.ToString()));

                    return;
                }
            }
            catch (Exception ex)
            {
                // Only logged; user-facing messages for authentication failures come from
                // AuthorizeAsync.
                BackLog.AddBackLogDebug(ex.ToString());
            }

            IsLoading = false;
        });
        
        /// <summary>
        /// A null parameter means a credential login; a non-null token comes from
        /// OpenIdLoginCommand.
        /// </summary>
        public ICommand LoginCommand => new Command<Veltelio.Token>(async (token) =>
        {
            // IsNotReadyForLogin runs before the token check, so it updates the error flags, and
            // may invoke OnValidation, on token logins as well. A failed check stops the login
            // only when the token is null.
            if (IsLoading || (IsNotReadyForLogin() && token == null))
                return;

            IsLoading = true;
            AlterHostnameForLogin();

            CancellationTokenSource cts = new CancellationTokenSource();
            // One HttpClient serves both token creation and the web client below; the finally
            // block disposes it on every exit from the try.
            HttpClient httpClient = new HttpClient();

            try
            {
                if (token == null)
                {
                    try
                    {
                        // Host and username are trimmed but the password is sent as typed. The
                        // site goes along only while its field is visible. Android sends a fixed
                        // identifier string and other platforms send an empty string.
                        token = await Veltelio.Token.CreateAsync(Hostname.Trim(),
                            Username.Trim(),
                            Password,
                            ClientType.HealthCare.ToString(),
                            Utils.AppVersion(),
                            cts.Token,
                            IsSitenameVisible ? Sitename : string.Empty,
                            null, httpClient,
                            Utils.DeviceId(),
                            DeviceInfo.VersionString,
                            Device.RuntimePlatform == Device.Android ? "no.veltelio.pocket" : string.Empty,
                            Device.RuntimePlatform,
                            DeviceInfo.Name);
                    }
                    catch (Exception ex)
                    {
                        IsLoading = false;

                        // A cancellation counts as silent only when this source was actually
                        // cancelled; any other OperationCanceledException falls through to the
                        // messages.
                        if (ex is System.OperationCanceledException && cts.IsCancellationRequested)
                            return;

                        // Maps failures to messages: 401 gives the user/password text, 500 gives
                        // the server-error text, and an HttpRequestException wrapping a
                        // WebException with TrustFailure gives the SSL text. Anything else shows
                        // the raw exception message.
                        if ((ex as HttpResponseException)?.Response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                            DisplayMessage(AppResources.LoginFail, AppResources.LoginFailUserPassText);
                        else if ((ex as HttpResponseException)?.Response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                            DisplayMessage(AppResources.LoginFail, AppResources.LoginFail500Text);
                        else if ((ex as System.Net.Http.HttpRequestException)?.InnerException is System.Net.WebException && ((System.Net.WebException)(ex as System.Net.Http.HttpRequestException).InnerException).Status == System.Net.WebExceptionStatus.TrustFailure)
                            DisplayMessage(AppResources.SSLFail, AppResources.SSLFailText);
                        else
                            DisplayMessage(AppResources.LoginFail, ex.Message);

                        return;
                    }
                }

                var healthcareClient = new HealthcareClient(token, ReceiveAlarmsFromMultipleLocations, Telephone);

                var journalConfigAvailable = false;
                var siteEventConfigAvailable = false;
                var assignedDevicesAvailable = false;
                var readResident = false;
                var canLocalize = false;
                var canList = false;
                var reportGeoPosition = false;
                var equipTrackers = false;
                // Captured here from the version stored by GetOidcProvidersAsync and saved into
                // the Login record.
                var serverIsUp = UnityServerVersionCompat > ServerVersionCompat.Development;

                // Stays as the empty Guid if site information cannot be read.
                Guid tempStreetLifeId = default(Guid);

                try
                {
                    var webClient = healthcareClient.GetWebClient(httpClient);

                    // Passes the typed site only while its field is visible. The check below reads
                    // IsRoleEmpty and Sitename after this call returns.
                    await AssignRoleAndSite(healthcareClient, cts.Token, false, webClient, IsSitenameVisible ? Sitename : null);

                    // With no role, or in single-location mode with no site, the freshly issued
                    // token is deleted and the login stops without a message of its own. A failure
                    // to delete is only traced and logged.
                    if (IsRoleEmpty || (!ReceiveAlarmsFromMultipleLocations && string.IsNullOrEmpty(Sitename)))
                    {
                        await Task.Run(() => healthcareClient.CreateTraceTelemetryAsync(nameof(LoginViewModel) + "." + nameof(LoginCommand), "Calling client.DeleteTokenAsync()"));
                        BackLog.AddBackLogDebug($"{nameof(LoginViewModel)}.{nameof(LoginCommand)}: Calling client.{nameof(healthcareClient.DeleteTokenAsync)}()");

                        try
                        {
                            await healthcareClient.DeleteTokenAsync();
                        }
                        catch (Exception ex)
                        {
                            await Task.Run(() => healthcareClient.CreateTraceTelemetryAsync(nameof(LoginViewModel) + "." + nameof(LoginCommand), "Calling client.DeleteTokenAsync() failed " + ex.Message, "", TraceSeverity.Warning));
                            BackLog.AddBackLogDebug($"{nameof(LoginViewModel)}.{nameof(LoginCommand)}: Calling client.{nameof(healthcareClient.DeleteTokenAsync)}() failed {ex.Message}");
                        }

                        IsLoading = false;
                        return;
                    }

                    // In single-location mode the token carries the site, and the device is
                    // updated with the trimmed phone number and a device name that falls back to
                    // DeviceInfo.Name when blank.
                    if (!ReceiveAlarmsFromMultipleLocations)
                    {
                        token.Site = Sitename;

                        var phone = Telephone?.Trim();
                        var deviceName = DeviceName?.Trim();
                        await webClient.AppClientsClient.UpdateClientDeviceAsync(
                         string.IsNullOrEmpty(deviceName) ? DeviceInfo.Name : deviceName,
                         phone,
                         cts.Token);
                    }

                    // Each optional fetch has its own try, so a tolerated failure in one does not
                    // skip the rest. A flag becomes true only when its call completes.
                    try
                    {
                        await healthcareClient.GetJournalConfigAsync(webClient, cts.Token);
                        journalConfigAvailable = true;
                    }
                    catch (Exception ex)
                    {
                        OnConfigException(ex);
                    }
                    
                    try
                    {
                        await healthcareClient.GetSiteEventConfigAsync(webClient, cts.Token);
                        siteEventConfigAvailable = true;
                    }
                    catch (Exception ex)
                    {
                        OnConfigException(ex);
                    }

                    try
                    {
                        // Counts as available only when the response has at least one device; a
                        // null response or a null device list gives false.
                        assignedDevicesAvailable = (await healthcareClient.GetTrackableDevicesAsync(webClient, 1, 5, cts.Token))?.Devices?.Any() == true;
                    }
                    catch (Exception ex)
                    {
                        OnConfigException(ex);
                    }

                    try
                    {
                        // Access flags come from two places: canLocalize from resident access, and
                        // readResident, canList and equipTrackers from employee access. Any
                        // missing part leaves its flag false.
                        var residentAccessResponse = await healthcareClient.GetMySiteInfoCompatAsync(webClient, cts.Token, true);

                        if (residentAccessResponse?.Access != null)
                        {
                            canLocalize = residentAccessResponse.Access.ResidentAccess?.CanLocalize ?? false;
                            readResident = residentAccessResponse.Access.EmployeeAccess?.CanLocalize ?? false;
                            canList = residentAccessResponse.Access.EmployeeAccess?.CanList ?? false;
                            equipTrackers = residentAccessResponse.Access.EmployeeAccess?.CanEquipTrackers ?? false;
                        }

                        if (residentAccessResponse?.Reporting != null)
                        {
                            reportGeoPosition = residentAccessResponse.Reporting.ReportGeoPosition;
                        }

                        tempStreetLifeId = residentAccessResponse?.SiteId ?? default(Guid);
                    }
                    catch (Exception ex)
                    {
                        OnConfigException(ex);
                    }

                    // Tracker assignment runs only when the employee may equip trackers.
                    if (equipTrackers)
                        await AssignTrackerDevice(healthcareClient, cts.Token, true, webClient);
                }
                catch (Exception ex)
                {
                    DisplayMessage(AppResources.LoginFail, ex.Message);
                    IsLoading = false;

                    return;
                }

                // The configuration JSON is serialized from the App static fields as they stand at
                // this point.
                var login = new Login(
                    token, 
                    ReceiveAlarmsFromMultipleLocations, 
                    Telephone, 
                    DeviceName, 
                    Role?.Name,
                    JsonConvert.SerializeObject(App.JournalSiteConfig, Formatting.Indented),
                    JsonConvert.SerializeObject(App.SiteEventConfig, Formatting.Indented),
                    journalConfigAvailable,
                    siteEventConfigAvailable,
                    assignedDevicesAvailable,
                    canLocalize,
                    readResident,
                    canList,
                    equipTrackers,
                    reportGeoPosition,
                    serverIsUp,
                    tempStreetLifeId,
                    JsonConvert.SerializeObject(App.AssignedDevices, Formatting.Indented));

                // Delete-then-insert keeps a single row in each table, which the constructor
                // relies on when it restores the last login.
                await DbHelper.Connection.DeleteAllAsync<Login>();
                await DbHelper.Connection.InsertAsync(login);

                await DbHelper.Connection.DeleteAllAsync<TempLogin>();
                await DbHelper.Connection.InsertAsync(new TempLogin(token, ReceiveAlarmsFromMultipleLocations, Telephone, DeviceName));

                // Published to App only after both database writes succeed.
                App.Login = login;
                App.Token = token;
                App.Client = healthcareClient;
            }
            finally
            {
                httpClient?.Dispose();
            }

            // Reached only after a successful login, since every failure path above returns from
            // inside the try.
            if (KeyStore.DorvovoLoginActive)
            {
                Application.Current.MainPage = new LoginPageDorvoVo();
            }
            else
            {
                Application.Current.MainPage = new MainPage();
            }

            // Runs only while this preference key has never been stored.
            if (!ContainsKey("IsReportWrongPermissionGranted"))
            {
                new SettingsViewModel().ReturnAccesToReportWrongPosition(Hostname);
            }

            IsLoading = false;

            // Uploads the debug backlog after a successful login.
            BackLog.UploadLog();
        });

        public ICommand ShowBasicSetupCommand => new Command(() =>
        {
            if (IsLoading)
                return;

            IsLoading = true;

            // Marks basic setup as unsaved before asking App to choose the login main page.
            SecureStorageHelper.IsBasicSetupSaved = false;
            App.SetLoginMainPage();

            IsLoading = false;
        });

        public ICommand EntryReturnCommand => new Command<View>((view) =>
        {
            // Moves focus to the view passed as the command parameter, typically the next entry
            // field.
            view.Focus();
        });

        public ICommand ShowForgotPasswordCommand => new Command(() =>
        {
            if (IsLoading)
                return;

            if (!string.IsNullOrEmpty(Hostname))
            {
                IsLoading = true;
                AlterHostnameForLogin();
                // PushAsync is not awaited, so IsLoading is cleared as soon as navigation starts.
                Navigation.PushAsync(new WebViewPage(new BaseWebViewViewModel($"https://{Hostname}/welfareadmin/Account/ForgotPassword")) { Title = AppResources.ForgotPassword });
                IsLoading = false;
            }
            else
                DisplayMessage(AppResources.ForgotPassword, AppResources.ForgotPasswordExclamation, AppResources.Close);
        });

        /// <summary>
        /// Opens the diagnostics page for the current host; it does nothing when no host is set.
        /// </summary>
        public ICommand VeltelioImageLongTap => new Command(() =>
        {
            if (!string.IsNullOrEmpty(Hostname))
            {
                Navigation.PushAsync(new DiagnosticPage(Hostname));
            }
        });

        public ICommand ShowLocalLoginCommand => new Command(() =>
        {
            if (IsLoading)
                return;

            // Shows the local form again, which also re-evaluates IsOidcProvidersVisible.
            IsLoginVisible = true;
        });

        /// <summary>
        /// Each call creates its own HttpClient and web client for the current Hostname.
        /// </summary>
        Veltelio.WebClient GetWebClient() => Veltelio.WebClient.GetWebClient(Hostname, "YOUR_WELFARE_API_KEY", new HttpClient());
        
        /// <summary>
        /// Reads the server version first. Only versions above Development trigger the provider
        /// query. Any exception is logged, leaving the version and providers as they were.
        /// </summary>
        async Task GetOidcProvidersAsync()
        {
            IsLoading = true;

            try
            {
                var webClient = GetWebClient();

                UnityServerVersionCompat = await ServerCompatManager.GetServerVersionAsync(webClient).ConfigureAwait(false);
                // Raised explicitly so bindings refresh even when the version did not change and
                // the setter returned early.
                OnPropertyChanged(nameof(IsSitenameVisible));

                if (UnityServerVersionCompat > ServerVersionCompat.Development)
                {
                    var providers = await webClient.AppTokensClient.GetOidcProvidersAsync(ClientType.HealthCare).ConfigureAwait(false);

                    // The collection is bound to the UI, so it is built and assigned on the main
                    // thread.
                    await UIUtils.InvokeOnMainThreadAsync(() =>
                    {
                        OidcProviders = new ObservableCollection<OidcProviderViewModel>();

                        foreach (var provider in providers)
                        {
                            OidcProviders.Add(new OidcProviderViewModel(provider));
                        }

                        // The local form hides when providers exist and shows when the list is
                        // empty.
                        IsLoginVisible = !OidcProviders.Any();
                        OnPropertyChanged(nameof(IsOidcProvidersVisible));
                    });
                }
            }
            catch (Exception ex)
            {
                BackLog.AddBackLogDebug(ex.ToString());
            }
 
            IsLoading = false;
        }

        /// <summary>
        /// Returns the authenticator's result string, or null on failure, showing a message in each
        /// failure case: a null result, a cancellation, or any other exception with its own
        /// message. OpenIdLoginCommand treats null as nothing further to do.
        /// </summary>
        async Task<string> AuthorizeAsync(InitiateOidcLoginResponse loginResponse)
        {
            var authenticator = new OpenIdAuthenticationManager();

            try
            {
                var result = await authenticator.AuthenticateAsync(loginResponse.StartAuthorizeUrl, loginResponse.State);

                if (result == null)
                {
                    DisplayMessage(AppResources.Unauthorized, AppResources.IncorrectStateOrTokenEmpty);
                }

                return result;
            }
            catch (Exception exception)
            { 
                if (exception is OperationCanceledException)
                {
                    DisplayMessage(AppResources.Unauthorized, AppResources.LoginFail);
                }
                else
                {
                    DisplayMessage(AppResources.Unauthorized, exception.Message);
                }

                return null;
            }
        }
    }
}
