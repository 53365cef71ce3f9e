using Veltelio.UnityWebService.VeltelioPocketClient;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Reads site details, devices and zones, always for Self.
    /// </summary>
    public class AppSitesClient : AppBaseClient
    {
        private SitesClient _client;
        private IWebClientCallback _webClient;

        private SitesClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new SitesClient(this._apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        public AppSitesClient(Veltelio.UnityWebService.Client.Utils.IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            this._webClient = webClient;
        }

        /// <summary>
        /// Gets the site details asynchronous.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task<GetSiteDetailsResponse> GetSiteDetailsAsync(CancellationToken cancellationToken)
        {
            return await Client.GetDetailsAsync(Self, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the site devices asynchronous.
        /// </summary>
        /// <param name="equipmentFilter">The equipment filter.</param>
        /// <param name="filterIsEquipped">The filter is equipped.</param>
        /// <param name="include">The include.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task<GetDevicesResponse> GetDevicesAsync(string equipmentFilter, bool? filterIsEquipped, string include, int? pageNumber, int? pageSize, CancellationToken cancellationToken)
        {
            // An empty string is always passed for the extra filter argument.
            return await Client.GetDevicesAsync(Self, equipmentFilter, filterIsEquipped, include, pageNumber, pageSize, string.Empty, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the zone list asynchronous.
        /// </summary>
        /// <param name="include">The include.</param>
        /// <param name="zoneFilter">The zone filter.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task<GetSiteZonesResponse> GetZonesAsync(string include, string zoneFilter, CancellationToken cancellationToken)
        {
            var zoneTypes = new List<ZoneType>();
            // Only Residence zones are requested, so other zone types never appear in the result.
            zoneTypes.Add(ZoneType.Residence);
            return await Client.GetZonesAsync(Self, zoneFilter, zoneTypes, include, cancellationToken).ConfigureAwait(false);
        }
    }
}
