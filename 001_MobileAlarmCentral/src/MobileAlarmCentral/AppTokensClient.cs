/*
 * Obtains and deletes device tokens and reads or starts OIDC login and logout through a
 * TokensClient. Unlike the other app clients it has no lazy property; each method calls
 * CreateIfNeeded first, which rebuilds the inner client whenever the inherited base URL differs
 * from the one it was built with. Token creation first stores the hostname and puts a clientdevice
 * header on the shared HTTP client, while deletion calls AddAuthInfo with the token before
 * building.
 */
using Veltelio.UnityWebService.VeltelioPocketClient;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using AppToken = Veltelio.Token;

namespace MobileAlarmCentral
{
    public class AppTokensClient : AppBaseClient
    {
        private TokensClient _client;
        private IWebClientCallback _webClient;

        public AppTokensClient(Veltelio.UnityWebService.Client.Utils.IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            this._webClient = webClient;
        }

        public async Task<AppToken> GetDeviceModuleToken(string hostname, string macAddress, string appVersion, string deviceId, string deviceOsVersionString, string deviceType, string clientType, string deviceName)
        {
            this._hostname = hostname;
            // The header value is the base64 of the UTF-8 MAC address under the clientdevice
            // scheme. It stays on the shared HTTP client until something replaces it.
            this._httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("clientdevice", Convert.ToBase64String(Encoding.UTF8.GetBytes(macAddress)));

            this.CreateIfNeeded();

            CreateTokenRequest createTokenRequest = new CreateTokenRequest()
            {
                ClientVersion = appVersion,
                DeviceId = deviceId,
                DeviceType = deviceType,
                ClientType = clientType,
                DeviceName = deviceName,
                DeviceOsVersion = deviceOsVersionString
            };

            try
            {
                var response = await this._client.CreateDeviceModuleTokenAsync(createTokenRequest).ConfigureAwait(false);
                // Builds the returned token from the stored hostname, the issued id and secret,
                // and the requested client type, with empty strings in the second and fifth
                // positions.
                return new AppToken(this._hostname, string.Empty, response.TokenId, response.TokenSecret, string.Empty, createTokenRequest.ClientType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<ICollection<GetOidcProviderResponseEntry>> GetOidcProvidersAsync(ClientType clientType)
        {
            CreateIfNeeded();

            // The enum is sent by its member name, as ToString produces it.
            return await this._client.GetOidcProvidersAsync(clientType.ToString()).ConfigureAwait(false);
        }

        public async Task<InitiateOidcLoginResponse> InitiateOidcLoginRequestAsync(InitiateOidcLoginRequest request)
        {
            CreateIfNeeded();

            return await this._client.InitiateOidcLoginAsync(request).ConfigureAwait(false);
        }

        public async Task<InitiateOidcLogoutResponse> InitiateOidcLogoutRequest(InitiateOidcLogoutRequest request)
        {
            CreateIfNeeded();

            return await this._client.InitiateOidcLogoutAsync(request).ConfigureAwait(false);
        }

        public async Task DeleteTokenAsync(AppToken token)
        {
            this.AddAuthInfo(token);
            this.CreateIfNeeded();

            try
            {
                await this._client.DeleteTokenAsync(token.Id.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void CreateIfNeeded()
        {
            // A null client or a changed base URL triggers a new TokensClient, so every method
            // here works against the current _apiBaseUrl.
            if (this._client == null || this._client.BaseUrl != this._apiBaseUrl)
            {
                this._client = new TokensClient(this._apiBaseUrl, this._httpClient);
            }
        }
    }
}
