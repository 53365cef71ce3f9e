/*
 * Fetches the server version through a ServerClient that is built on first use from the inherited
 * base URL and HTTP client and reused afterwards.
 */
using Veltelio;
using Veltelio.UnityWebService.Client;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    public class AppServersClient : AppBaseClient
    {
        private ServerClient _client;
        private IWebClientCallback _webClient;

        /// <summary>
        /// Later changes to _apiBaseUrl do not replace a client that already exists.
        /// </summary>
        private ServerClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new ServerClient(this._apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        public AppServersClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            this._webClient = webClient;
        }

        public async Task<GetServerVersionResponse> GetServerVersionAsync(CancellationToken cancellationToken)
        {
            // Passes the caller's cancellation token to ServerClient and awaits with
            // ConfigureAwait(false).
            return await Client.GetServerVersionAsync(cancellationToken).ConfigureAwait(false);
        }
    }
}
