using System;
using System.Threading;
using System.Threading.Tasks;
using MobileAlarmCentral.Services;
using Veltelio.UnityWebService.Client.Utils;
using Veltelio.UnityWebService.VeltelioPocketClient;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Token cliend service is responsible for all calls that is related to users and authentication.
    /// </summary>
    public class TokenClientService : BaseClientService, ITokenClientService
    {
        /// <summary>
        /// Shared tokens client; its base URL is replaced on each call.
        /// </summary>
        private TokensClient _tokensClient;

        /// <param name="veltelioHttpClient">The http connection we should pass to the client.</param>
        public TokenClientService(IVeltelioHttpClient veltelioHttpClient) : base(veltelioHttpClient)
        {
            _tokensClient = new TokensClient("", VeltelioHttpClient);
        }

        /// <summary>
        /// Create Token in traffic server.
        /// </summary>
        /// <param name="requestDto">Request body.</param>
        /// <returns>Task with SAToken object.</returns>
        public async Task<SAToken> CreateTokenAsync(SACreateTokenRequestDto requestDto, CancellationToken cancellationToken)
        {
            // Before a user token exists, calls are authenticated with the application key.
            VeltelioHttpClient.AddAuthentication(new ApplicationAuthentication("<APPLICATION_KEY>"));
            _tokensClient.BaseUrl = FormBaseUrl(requestDto.HostName);

            try
            {
                // Result is ignored; the call only has to succeed before login is started.
                await _tokensClient.GetOidcProvidersAsync(requestDto.ClientType);

                var response = await _tokensClient.InitiateOidcLoginAsync(MapToCreateTokenRequest(requestDto));
                var token = new SAToken();

                // Opens the sign-in dialog; null when sign-in fails or is cancelled.
                var accessToken = await AuthorizeAsync(response);
                // When sign-in fails, an empty token is returned with a default Id and no secret.
                if (accessToken != null)
                {
                    // Access token has the form "id:secret"; the first part must parse as a Guid,
                    // and a missing colon throws.
                    var split = accessToken.Split(':');
                    var guid = split[0];
                    var secret = split[1];
                    token.HostName = requestDto.HostName;
                    token.Username = requestDto.UserName;
                    token.Id = new Guid(guid);
                    token.Secret = secret;
                    // Site is left unset here.
                    token.Site = null;
                    token.ClientType = requestDto.ClientType.ToString();
                }

                UpdateLoggerNoErrors();
                return token;
            }
            catch (Exception e)
            {
                ExceptionCheck(e, null);
                throw;
            }
        }

        /// <summary>
        /// Deletes token on traffic server.
        /// </summary>
        /// <param name="token">Current access token.</param>
        /// <param name="cancellationToken">Provides the ability to cancel Async operation.</param>
        /// <returns>Task.</returns>
        public async Task DeleteTokenAsync(SAToken token, CancellationToken cancellationToken)
        {
            // Authenticates with the token being deleted, so it must still be valid.
            VeltelioHttpClient.AddAuthentication(new TokenAuthentication(token.Id, token.Secret));
            _tokensClient.BaseUrl = FormBaseUrl(token.HostName);

            try
            {
                await _tokensClient.DeleteTokenAsync(token.Id.ToString(), cancellationToken);
                UpdateLoggerNoErrors();
            }
            catch (Exception e)
            {
                ExceptionCheck(e, null);
                throw;
            }
        }

        /// <summary>
        /// Maps from SACreateTokenRequestDto class to InitiateOidcLoginRequest object.
        /// </summary>
        /// <param name="requestDto">The create token request.</param>
        /// <returns>InitiateOidcLoginRequest object.</returns>
        private InitiateOidcLoginRequest MapToCreateTokenRequest(SACreateTokenRequestDto requestDto)
        {
            return new InitiateOidcLoginRequest()
            {
                ClientType = requestDto.ClientType.ToString(),
                DeviceName = requestDto.DeviceName,
                HardwareDeviceId = requestDto.DeviceId,
                DeviceModel = requestDto.DeviceModel,
                DeviceOsVersion = requestDto.DeviceOsVersion,
                DeviceType = requestDto.DeviceType,
                ClientVersion = requestDto.ClientVersion,
                RedirectUri = OpenIdAuthenticationManager.CallbackUrl,
            };
        }

        /// <summary>
        /// Uses the OpenId login attributes to create a login url and opens a user dialog for the user
        /// </summary>
        /// <param name="loginResponse">Response from login initiation</param>
        /// <returns>login result</returns>
        private async Task<string?> AuthorizeAsync(InitiateOidcLoginResponse loginResponse)
        {   
            var authManager = new OpenIdAuthenticationManager();

            try
            {
                // State must be present in the login response; any failure in the dialog becomes
                // null.
                return await authManager.AuthenticateAsync(loginResponse.StartAuthorizeUrl, loginResponse.State!);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
