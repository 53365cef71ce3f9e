using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MobileAlarmCentral.Services;
using Veltelio.UnityWebService.Client.Utils;
using Veltelio.UnityWebService.VeltelioPocketClient;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Wraps server-info and documentation endpoints on a client whose base URL is set per call.
    /// </summary>
    public class ServerClientService : BaseClientService, IServerClientService
    {
        ServerClient _serverClient;

        public ServerClientService(IVeltelioHttpClient veltelioHttpClient) : base(veltelioHttpClient)
        {
            _serverClient = new ServerClient("", VeltelioHttpClient);
        }

        /// <summary>
        /// Returns the documentation value (UserTOS, CookieDisclosureStatement, MobileAppPrivacyAndDataStatement, ServiceDesk)
        /// </summary>
        /// <param name="hostName"></param>
        /// <param name="whatKind">Define what kind of documentation</param>
        /// <param name="language">Documentation language in laguage-culture format eg. en, en-GB, no, no-NO</param>
        /// <param name="cancellationToken">A cancellation token for this request.</param>
        /// <returns>Task with Documentation value.</returns>
        public async Task<string> DocumentationAsync(string hostName, string whatKind, string language, CancellationToken cancellationToken)
        {
            // Documentation needs no authentication; only the base URL is set.
            _serverClient.BaseUrl = FormBaseUrl(hostName);
            
            try
            {
                var response = await _serverClient.DocumentationAsync(whatKind, language, cancellationToken);
                UpdateLoggerNoErrors();
                return response;
            }
            catch (Exception e)
            {
                ExceptionCheck(e, null);
                throw;
            }
        }


        /// <summary>
        /// Get general information about the server. Use to test connectivity to server - no user or is necessary
        /// </summary>
        /// <param name="token">Security token from login/Oauth authentication flow. Only required for Projects that are lockeddown with additional security token</param>
        /// <param name="cancellationToken">A cancellation token for this request.</param>
        /// <returns>Task with server name value.</returns>
        public async Task<string> GetTrafficServerAsync(SAToken token, CancellationToken cancellationToken)
        {
            // Authenticates with the token's id and secret before querying.
            VeltelioHttpClient.AddAuthentication(new TokenAuthentication(token.Id, token.Secret));
            _serverClient.BaseUrl = FormBaseUrl(token.HostName);
            
            try
            {
                var response = await _serverClient.GetTrafficServerAsync(cancellationToken);
                UpdateLoggerNoErrors();
                // Only the host address of the server reply is returned.
                return response.HostAddress;
            }
            catch (Exception e)
            {
                ExceptionCheck(e, null);
                throw;
            }
        }

        /// <summary>
        /// Returns the documentation value (UserTOS, CookieDisclosureStatement, MobileAppPrivacyAndDataStatement, ServiceDesk)
        /// </summary>
        /// <param name="what">Define what kind of documentation</param>
        /// <param name="language">Documentation language in laguage-culture format eg. en, en-GB, no, no-NO</param>
        /// <returns>Task with Documentation value.</returns>
        public virtual async Task<string> DocumentationAsync(string what, string language)
        {
            // Uses whatever base URL the last call set; not cancellable.
            return await _serverClient.DocumentationAsync(what, language, CancellationToken.None);
        }
    }
}
