/*
 * Obtains, lists and deletes API tokens through the generated TokensClient, setting the matching
 * Authorization header on the shared HTTP client before each login or delete. Password login and
 * device-module login each install their own scheme and return a Token carrying the host and the
 * id and secret from the server. DeleteTokenAsync instead switches to the token's own credentials
 * and host through AddAuthInfo. CreateIfNeeded must run before _client is used, and it rebuilds
 * the TokensClient whenever the base URL has moved, for example after AddAuthInfo.
 */
using System;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Veltelio.UnityWebService.Client;
using Veltelio.Util;
using System.Collections.Generic;

namespace Veltelio
{
    public class AppTokensClient : AppBaseClient
    {
        private TokensClient _client;
        private readonly IWebClientCallback _webClient;

        public AppTokensClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        /// <summary>
        /// The Basic credential is "site/", then "impersonated|" when given, then
        /// "username:password", Base64-encoded over UTF-8. For site "s1", no impersonation, user
        /// "u" and password "p", the text is "s1/u:p", and a blank site drops its prefix. The
        /// hostname is recorded for the returned Token, but the request still goes to the base URL
        /// from the constructor or a previous AddAuthInfo.
        /// </summary>
        public async Task<Token> GetToken(string hostname, string username, string password, string site, string appVersion, string impersonatedUsername = null, string forcedDeviceId = null, string forcedVersionString = null, string forcedDeviceType = null, string forcedClientType = null, string forcedDeviceModel = null, string forcedOsVersion = null)
        {
            var oid = _webClient?.NewOperationId();

            _hostname = hostname;
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                "Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes((!string.IsNullOrWhiteSpace(site) ? site + "/" : string.Empty) + (impersonatedUsername != null ? impersonatedUsername + "|" : string.Empty) + username + ":" + password))
                );

            // The operation id header is set before the request so the call carries it, and it
            // stays on the shared client after this method returns.
            AddOperationId(oid);
            CreateIfNeeded();

            var tokenRequest = new CreateTokenRequest
            {
                DeviceId = forcedDeviceId ?? DeviceInfo.Id,
                DeviceName = Environment.MachineName,
                DeviceModel = forcedDeviceModel ?? null,
                DeviceOsVersion = forcedOsVersion ?? Environment.OSVersion.Version.ToString(),
                DeviceType = Environment.OSVersion.Platform.ToString(),
                ClientType = forcedClientType ?? "Veltelio",
                ClientVersion = appVersion
            };
            // Applied after the initializer, so forcedVersionString wins over forcedOsVersion and
            // forcedDeviceType replaces the platform name.
            tokenRequest.DeviceType = forcedDeviceType ?? tokenRequest.DeviceType;
            tokenRequest.DeviceOsVersion = forcedVersionString ?? tokenRequest.DeviceOsVersion;
            tokenRequest.DeviceId = forcedDeviceId ?? tokenRequest.DeviceId;
            // The device name comes from COMPUTERNAME, then HOSTNAME, then the machine name,
            // whichever is found first.
            tokenRequest.DeviceName = Environment.GetEnvironmentVariable("COMPUTERNAME") ?? Environment.GetEnvironmentVariable("HOSTNAME") ?? Environment.MachineName;

            try
            {
                var apiToken = await _client.CreateTokenAsync(tokenRequest);
                var token = new Token(_hostname, username, apiToken.TokenId, apiToken.TokenSecret, site, tokenRequest.ClientType);

                // Completion is reported only after a token was created, so a failed call skips
                // it.
                _webClient?.CompletionHandling(oid, "GetToken");

                return token;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Authenticates with the "clientdevice" scheme over the Base64 of the MAC address and
        /// sends the device fields exactly as given. The returned Token has an empty username and
        /// site.
        /// </summary>
        public async Task<Token> GetDeviceModuleToken(string hostname, string macAddress, string appVersion, string deviceId, string deviceOsVersionString, string deviceType, string clientType, string deviceName)
        {
            _hostname = hostname;
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                "clientdevice",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(macAddress))
            );
            CreateIfNeeded();

            var tokenRequest = new CreateTokenRequest
            {
                ClientVersion = appVersion,
                DeviceId = deviceId,
                DeviceType = deviceType,
                ClientType = clientType,
                DeviceName = deviceName,
                DeviceOsVersion = deviceOsVersionString,
            };

            try
            {
                var apiToken = await _client.CreateDeviceModuleTokenAsync(tokenRequest).ConfigureAwait(false);
                return new Token(_hostname, string.Empty, apiToken.TokenId, apiToken.TokenSecret, string.Empty, tokenRequest.ClientType);

            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<ICollection<GetOidcProviderResponseEntry>> GetOidcProvidersAsync(ClientType clientType)
        {
            CreateIfNeeded();
            var oidcProviders = await _client.GetOidcProvidersAsync(clientType.ToString()).ConfigureAwait(false);
            return oidcProviders;
        }

        public async Task<InitiateOidcLoginResponse> InitiateOidcLoginRequestAsync(InitiateOidcLoginRequest request)
        {
            CreateIfNeeded();
            var initiateOidcLoginResponse = await _client.InitiateOidcLoginAsync(request).ConfigureAwait(false);
            return initiateOidcLoginResponse;
        }
        
        public async Task<InitiateOidcLogoutResponse> InitiateOidcLogoutRequest(InitiateOidcLogoutRequest request)
        {
            CreateIfNeeded();
            var response = await _client.InitiateOidcLogoutAsync(request).ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// AddAuthInfo first moves the base URL to the token's host, so CreateIfNeeded then
        /// rebuilds the TokensClient for that host before the delete.
        /// </summary>
        public async Task DeleteTokenAsync(Token token)
        {
            AddAuthInfo(token);
            CreateIfNeeded();
            try
            {
                await _client.DeleteTokenAsync(token.Id.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void CreateIfNeeded()
        {
            // Comparing BaseUrl catches a host switch, while an unchanged URL keeps the existing
            // client.
            if (_client == null || _client.BaseUrl != _apiBaseUrl)
            {
                _client = new TokensClient(_apiBaseUrl, _httpClient);
            }
        }

    }
}
