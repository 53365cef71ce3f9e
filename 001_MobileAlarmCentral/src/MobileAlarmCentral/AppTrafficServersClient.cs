/*
 * Lists traffic servers through a TrafficServersClient that is built on first use from the
 * inherited base URL and HTTP client.
 */
using Veltelio.UnityWebService.VeltelioPocketClient;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    public class AppTrafficServersClient : AppBaseClient
    {
        private TrafficServersClient _client;
        private IWebClientCallback _webClient;

        /// <summary>
        /// Kept for the object's lifetime once created, so later changes to _apiBaseUrl do not
        /// replace it.
        /// </summary>
        private TrafficServersClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new TrafficServersClient(this._apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        public AppTrafficServersClient(Veltelio.UnityWebService.Client.Utils.IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            this._webClient = webClient;
        }

        public async Task<GetTrafficServerListResponse> GetTrafficServerListAsync(bool? allTenants, CancellationToken cancellationToken)
        {
            // Returns the list response from TrafficServersClient, awaited with
            // ConfigureAwait(false).
            return await Client.GetTrafficServerListAsync().ConfigureAwait(false);
        }
    }
}
