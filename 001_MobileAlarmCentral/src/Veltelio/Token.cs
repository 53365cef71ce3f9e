/*
 * Holds an API token's host, user, id, secret, site and client type, and uses them for account and
 * device calls against that host. CreateAsync obtains a token by posting device details to the
 * tokens endpoint under Basic authentication. The resulting Token then signs later requests in one
 * of two ways: with a Token-scheme header built from Id and Secret, or by handing itself to a
 * WebClient. CreateAsync, GetResidencesAsync, SubscribeToPushNotificationsAsync and ChangePassword
 * create an HttpClient when none is passed, and dispose only the one they created. Nested classes
 * describe JSON shapes for tokens, projects, GUIs, controllers and SIP devices.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Veltelio.UnityWebService.Client;
using Veltelio.Util;
using System.Threading;
using System.Collections.Generic;


namespace Veltelio
{
    public class Token
    {
        /// <summary>
        /// Leaves every property at its default, so callers must set them afterwards.
        /// </summary>
        public Token()
        {}

        /// <summary>
        /// Assigns the six values as given, with no checking here.
        /// </summary>
        public Token(string hostname, string username, Guid id, string secret, string site, string clientType)
        {
            Hostname = hostname;
            Username = username;
            Id = id;
            Secret = secret;
            Site = site;
            ClientType = clientType;
        }

        public string Hostname { get; set; }
        public string Username { get; set; }
        public Guid Id { get; set; }
        public string Secret { get; set; }
        public string Site { get; set; }

        public string ClientType { get; set; }

        /// <summary>
        /// Signs in with username and password and returns a Token holding the id and secret issued
        /// by the service. The Basic credential is site/impersonated|user:password, encoded as
        /// UTF-8 and then Base64, and each prefix appears only when it is given. Site S,
        /// impersonated I, user U and password P give S/I|U:P, while no site and no impersonation
        /// give U:P. A whitespace-only site is dropped, but an empty impersonated name still adds
        /// the bar.
        /// </summary>
        public static async Task<Token> CreateAsync(
                string hostname,
                string username,
                string password,
                string clientType,
                string clientVersion,
                CancellationToken cancellationToken,
                string siteName = null, 
                string impersonatedUsername = null,
                HttpClient client = null,
                string forcedDeviceId = null, 
                string forcedVersionString = null,
                string clientStoreApplicationId = null,
                string forcedDeviceType = null,
                string forcedDeviceName = null)
        {
            var httpClient = client;
            // Records ownership: only an HttpClient created here is disposed in the finally block,
            // so a caller's client stays usable.
            bool disposeHttpClient;
            if (httpClient == null)
            {
                httpClient = new HttpClient();
                disposeHttpClient = true;
            }
            else
            {
                disposeHttpClient = false;
            }

            try
            {
                // The header is set on DefaultRequestHeaders, so a caller-supplied client keeps
                // this Basic header after the method returns.
                httpClient.DefaultRequestHeaders.Authorization =
                        new AuthenticationHeaderValue(
                                "Basic",
                                Convert.ToBase64String(
                                        Encoding.UTF8.GetBytes(
                                                (!string.IsNullOrWhiteSpace(siteName) ? siteName + "/" : string.Empty)
                                                + (impersonatedUsername != null ? impersonatedUsername + "|" : string.Empty)
                                                + username + ":" + password)));

                var deviceId = forcedDeviceId ?? DeviceInfo.Id;
                var pcName = System.Environment.GetEnvironmentVariable("COMPUTERNAME")
                             ??
                             System.Environment.GetEnvironmentVariable("HOSTNAME")
                             ??
                             System.Environment.MachineName;

                string deviceName = null;

                var version = System.Environment.OSVersion.Version.ToString();
                var platform = System.Environment.OSVersion.Platform.ToString();

                // Forced values, when given, replace the platform, version and device id computed
                // above.
                platform = forcedDeviceType ?? platform;
                version = forcedVersionString ?? version;
                deviceId = forcedDeviceId ?? deviceId;

                HttpResponseMessage response = await httpClient.PostAsync(
                        "https://" + hostname + "/api/v1/tokens",
                        new StringContent(
                                JsonConvert.SerializeObject(new
                                {
                                    ClientStoreAppId = clientStoreApplicationId,
                                    DeviceName = forcedDeviceName,
                                    DeviceId = deviceId,
                                    DeviceAddress = deviceName,
                                    DeviceOS = version,
                                    DevicePlatform = platform,
                                    ClientType = clientType,
                                    ClientVersion = clientVersion,
                                }),
                                Encoding.UTF8, "application/json"),
                        cancellationToken);

                // Any non-success status becomes an HttpResponseException carrying the response,
                // before the body is read.
                if (!response.IsSuccessStatusCode)
                    throw new HttpResponseException(response);

                ApiToken token = JsonConvert.DeserializeObject<ApiToken>(await response.Content.ReadAsStringAsync());
                // The returned Token names the impersonated user when one was given, and the
                // signing-in user otherwise. Site is the site name as passed, which may be null or
                // blank.
                return new Token(hostname, impersonatedUsername ?? username, token.TokenId, token.TokenSecret, siteName, clientType);
            }
            finally
            {
                if (disposeHttpClient)
                {
                    httpClient.Dispose();
                }
            }
        }

        /// <summary>
        /// Convenience overload with no cancellation and no forced device id, version, type, name
        /// or store application id.
        /// </summary>
        public static Task<Token> CreateAsync(
                string hostname,
                string username,
                string password,
                string clientType,
                string clientVersion, 
                string siteName = null, 
                string impersonatedUsername = null, 
                HttpClient httpClient = null)
        {
            return CreateAsync(hostname, username, password, clientType, clientVersion,
                CancellationToken.None, siteName, impersonatedUsername, httpClient, null, null, null, null, null);
        }

        /// <summary>
        /// Shape of the tokens endpoint reply. Json.NET fills TokenId and TokenSecret by property
        /// name.
        /// </summary>
        private class ApiToken
        {
            public Guid TokenId { get; set; }
            public string TokenSecret { get; set; }
        }
        
		/// <summary>
		/// Wrapper shape for a list of ApiProject entries.
		/// </summary>
		private class ApiProjects
		{
			public IEnumerable<ApiProject> Projects { get; set; }
		}

        /// <summary>
        /// JSON shape for a project, its controllers and related site settings.
        /// </summary>
        public class ApiProject
		{
			public Guid ProjectId { get; set; }
			public string Name { get; set; }
			public IEnumerable<ApiController> Controllers { get; set; }
			public DateTime LastModifiedTimeUtc { get; set; }

            public Guid? ZoneId { get; set; }
            public string YrWeatherUrl { get; set; }
            public string YrWheatherUrl { get; set; }

            public string SchemaVersion { get; set; }
            public int? CompatibilityLevel { get; set; }

            public string SiteName { get; set; }

        }

		public class ApiGui
		{
			public Guid GuiId { get; set; }
			public string Name { get; set; }
			public DateTime? UploadTimeLocal { get; set; }
			public int? Version { get; set; }
			public int? Height { get; set; }
			public int? Width { get; set; }
            public int GroupId { get; set; }
		}

		public class ApiController
		{
			public Guid ControllerId { get; set; }
			public string MacAddress { get; set; }
			public string SerialNumber { get; set; }
            public string TrafficServerHostAddress { get; set; }
            public string LocalIp { get; set; }
            public string PublicIp { get; set; }
            public DateTime? LicenseExpireTimeLocal { get; set; }

        }

        /// <summary>
        /// JSON shape for SIP registration data; the server port is held as a string.
        /// </summary>
        private class ApiSipDevice
        {
            public string SipDeviceId { get; set; }
            public string SipDevicePassword { get; set; }
            public string SipServerHost { get; set; }
            public string SipServerPort { get; set; }
        }

        /// <summary>
        /// Deletes this token on the service through a temporary WebClient, which is disposed when
        /// the call finishes, whether it succeeds or throws.
        /// </summary>
        public async Task RevokeAsync()
        {
            using (var _webClient = new WebClient(Hostname, null, false, null, ProjectData.Logger))
            {
                await _webClient.AppTokensClient.DeleteTokenAsync(this).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns residences keyed by Guid, each paired with a Guid and a string, as produced by
        /// WebClient.GetResidenciesAsync for this token.
        /// </summary>
        public async Task<Dictionary<Guid, Tuple<Guid, string>>> GetResidencesAsync(HttpClient httpClient = null)
        {
            bool disposeHttpClient;
            if (httpClient == null)
            {
                httpClient = new HttpClient();
                disposeHttpClient = true;
            }
            else
            {
                disposeHttpClient = false;
            }

            try
            {

                using (var _webClient = new WebClient(Hostname, null, true, null,ProjectData.Logger))
                {
                    return await _webClient.GetResidenciesAsync(this);
                }
            }
            finally
            {
                if (disposeHttpClient)
                {
                    httpClient.Dispose();
                }
            }
        }

        public async Task SubscribeToPushNotificationsAsync(string handle, HttpClient httpClient = null)
        {
            bool disposeHttpClient;
            if (httpClient == null)
            {
                httpClient = new HttpClient();
                disposeHttpClient = true;
            }
            else
            {
                disposeHttpClient = false;
            }

            try
            {
                // The Token-scheme value is the Base64 of Id:Secret in UTF-8, the same form
                // ChangePassword uses.
                httpClient.DefaultRequestHeaders.Authorization =
                        new AuthenticationHeaderValue("Token", Convert.ToBase64String(Encoding.UTF8.GetBytes(Id + ":" + Secret)));

                // The handle becomes the path of a single operation, and the body is serialized as
                // a one-element JSON array.
                object body = new { op = 0, path = handle };

                using (var jsonContent = new StringContent(JsonConvert.SerializeObject(new[] { body }), Encoding.UTF8, "application/json"))
                {
                    var response = await httpClient.PutAsync("https://" + Hostname + "/api/v1/clients/self/pushnotification", jsonContent).ConfigureAwait(false);

                    // A non-success status throws HttpResponseException, and the finally block
                    // still disposes a locally created HttpClient.
                    if (!response.IsSuccessStatusCode)
                        throw new HttpResponseException(response);
                }
            }
            finally
            {
                if (disposeHttpClient)
                {
                    httpClient.Dispose();
                }
            }
        }

        public async Task ChangePassword(string oldPassword, string newPassword, HttpClient httpClient = null)
        {
            bool disposeHttpClient;
            if (httpClient == null)
            {
                httpClient = new HttpClient();
                disposeHttpClient = true;
            }
            else
            {
                disposeHttpClient = false;
            }

            try
            {
                httpClient.DefaultRequestHeaders.Authorization =
                        new AuthenticationHeaderValue("Token", Convert.ToBase64String(Encoding.UTF8.GetBytes(Id + ":" + Secret)));

                // Both passwords go into one object, which is sent with a PUT to the
                // users/self/password endpoint as a one-element JSON array.
                object body = new { oldPassword = oldPassword, newPassword = newPassword };

                using (var jsonContent = new StringContent(JsonConvert.SerializeObject(new[] { body }), Encoding.UTF8, "application/json"))
                {
                    var response = await httpClient.PutAsync("https://" + Hostname + "/api/v1/users/self/password", jsonContent).ConfigureAwait(false);

                    if (!response.IsSuccessStatusCode)
                        throw new HttpResponseException(response);
                }
            }
            finally
            {
                if (disposeHttpClient)
                {
                    httpClient.Dispose();
                }
            }
        }

        /// <summary>
        /// Only the id is rendered, so the secret is not part of the string form.
        /// </summary>
        public override string ToString()
        {
            return Id.ToString();
        }

        public Task<DeviceConfig> GetDeviceConfigAsync(HttpClient httpClient = null)
        {
            return GetDeviceConfigAsync(CancellationToken.None, httpClient);
        }

        /// <summary>
        /// Reads the client configuration for this token and registers a SIP device only when the
        /// SIP server config is enabled; otherwise SipDevice stays null. It copies the telemetry
        /// component name and instrumentation key only when a telemetry config is present. Any
        /// failure reaches the caller after the WebClient is disposed.
        /// </summary>
        public async Task<DeviceConfig> GetDeviceConfigAsync(CancellationToken cancellationToken, HttpClient httpClient)
        {
            using (var _webClient = new WebClient(Hostname, null, false, null, ProjectData.Logger))
            {

                try
                {
                    DeviceConfig deviceConfig = new DeviceConfig();
                    var config = await _webClient.GetClientConfigurationAsync(this, null);

                    if (config.SipServerConfig.Enabled)
                    {
                        deviceConfig.SipDevice = await _webClient.RegisterForSipAsync(this, null);
                    }
                    else
                        deviceConfig.SipDevice = null;


                    if (config.TelemetryConfig != null)
                    {
                        deviceConfig.TelemetryConfig = new TelemetryConfig(config.TelemetryConfig.ComponentName, config.TelemetryConfig.InstrumentationKey);
                    }

                    return deviceConfig;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        public Task DeleteSipDeviceAsync(HttpClient httpClient = null)
        {
            return DeleteSipDeviceAsync(CancellationToken.None, httpClient);
        }

        /// <summary>
        /// Unregisters this token's SIP device through a WebClient, and exceptions from the call
        /// reach the caller unchanged.
        /// </summary>
        public async Task DeleteSipDeviceAsync(CancellationToken cancellationToken, HttpClient httpClient = null)
        {
            var _webClient = new WebClient(Hostname, null, false, null, ProjectData.Logger);
            try
            {
                await _webClient.UnregisterFromSipAsync(this, null);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
