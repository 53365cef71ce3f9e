using System.Threading.Tasks;
using Veltelio.UnityWebService.Client;

namespace Veltelio
{
    /// <summary>
    /// Client for interacting with a traffic servers resource through an <see cref="IVeltelioHttpClient"/> instance.
    /// </summary>
    public class AppTrafficServersClient : AppBaseClient
    {
        /// <summary>
        /// Built lazily from the base URL and HTTP client captured at construction, then reused for
        /// every call on this instance.
        /// </summary>
        private TrafficServersClient _client;
        private IWebClientCallback _webClient;

        private TrafficServersClient Client
        {
            get
            {
                if (_client == null)
                {
                    // The first call builds the client; there is no lock, so concurrent first
                    // calls may each create one.
                    _client = new TrafficServersClient(_apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppTrafficServersClient"/> class.
        /// </summary>
        /// <param name="httpClient">HTTP client that will be used to authenticate requests.</param>
        /// <param name="apiBaseUrl">The base URL for the API which will be used to fetch devices.</param>
        /// <param name="webClient">The webclient for the API which will be used to fetch devices.</param>
        public AppTrafficServersClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient)
            : base(httpClient, apiBaseUrl)
        {
            // Stored for parity with the other app clients; no method here reads it.
            _webClient = webClient;
        }
        /// <summary>
        /// Gets list of servers.
        /// <param name="allTenants">Optional parameter to get servers from all tenants.</param>        
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        /// </summary>
        public async Task<GetTrafficServerListResponse> GetTrafficServerListAsync(bool? allTenants, System.Threading.CancellationToken cancellationToken)
        {
            // A null allTenants is passed through unchanged, leaving the server to apply its own
            // default.
            return await Client.GetTrafficServerListAsync(allTenants, cancellationToken).ConfigureAwait(false);
        }
    }
}
