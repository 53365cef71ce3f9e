using System.Threading.Tasks;
using Veltelio.UnityWebService.Client;

namespace Veltelio
{
    /// <summary>
    /// Client for interacting with a sites resource through an <see cref="IVeltelioHttpClient"/> instance.
    /// </summary>
    public class AppSitesClient : AppBaseClient
    {
        /// <summary>
        /// Created on first use from the base URL and HTTP client held by the base class; a later
        /// change to either is not picked up by an instance already built.
        /// </summary>
        private SitesClient _client;
        private IWebClientCallback _webClient;

        /// <summary>
        /// The lazy check is not locked, so two threads hitting it first may each build a
        /// SitesClient and one is discarded; harmless as long as SitesClient holds no state of its
        /// own.
        /// </summary>
        private SitesClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new SitesClient(_apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSitesClient"/> class.
        /// </summary>
        /// <param name="httpClient">HTTP client that will be used to authenticate requests.</param>
        /// <param name="apiBaseUrl">The base URL for the API which will be used to fetch devices.</param>
        /// <param name="webClient">The webclient for the API which will be used to fetch devices.</param>
        public AppSitesClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient)
            : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        /// <summary>
        /// Gets a collection of details about the site.
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        /// </summary>
        public async Task<GetSiteDetailsResponse> GetSiteDetailsAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Self is passed as the site identifier, so the site is resolved by the server from
            // the caller rather than chosen by this app.
            return await Client.GetDetailsAsync(Self, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets a collection of devices on the site.
        /// <param name="equipmentFilter">Querystring parameter - optional devices type filter (IEDs, IPECCs, Lock, etc...)</param>
        /// <param name="filterIsEquipped">Querystring parameter - optional filter to query the device equipped or unequipped (new devices).</param>
        /// <param name="include">Querystring parameter - Include navigation properties (Ex. "coordinates,resident").</param>
        /// <param name="pageNumber">Querystring parameter - Pagenumber for the request.</param>
        /// <param name="pageSize">Querystring parameter - Number of items per page.</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        /// </summary>
        public async Task<GetDevicesResponse> GetDevicesAsync(string equipmentFilter, bool? filterIsEquipped, string include, int? pageNumber, int? pageSize, System.Threading.CancellationToken cancellationToken)
        {
            // The trailing empty string fills an extra query parameter of the generated client
            // that this wrapper does not expose; every caller therefore gets the same value there.
            return await Client.GetDevicesAsync(Self, equipmentFilter, filterIsEquipped, include, pageNumber, pageSize, string.Empty, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GetSiteZones
        /// </summary>
        /// <param name="include">Include navigation properties (Ex. "coordinates,resident")</param>
        /// <param name="zoneFilter">Used to filter on zones name</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetSiteZonesResponse> GetZonesAsync(string include, string zoneFilter, System.Threading.CancellationToken cancellationToken)
        {
            // Only residence zones are ever requested; callers cannot widen the zone type through
            // this method.
            return await Client.GetZonesAsync(Self, zoneFilter, new[] { ZoneType.Residence }, include, cancellationToken).ConfigureAwait(false);
        }
    }
}
