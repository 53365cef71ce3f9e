using System;
using System.IO;
using System.Threading.Tasks;
using Veltelio.UnityWebService.Client;
using System.Collections.Generic;

namespace Veltelio
{
    /// <summary>
    ///     Client for interacting with a zone resource through an <see cref="IVeltelioHttpClient" /> instance.
    /// </summary>
    public class AppZonesClient : AppBaseClient
    {
        /// <summary>
        /// Created lazily and reused; a base URL change after first use is not reflected here.
        /// </summary>
        private ZonesClient _client;
        private IWebClientCallback _webClient;

        private ZonesClient Client
        {
            get
            {
                if (_client == null)
                {
                    // Not thread-guarded, so two first calls at once may each construct a
                    // ZonesClient.
                    _client = new ZonesClient(_apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="AppZonesClient" /> class.
        /// </summary>
        /// <param name="httpClient">HTTP client that will be used to authenticate requests.</param>
        /// <param name="apiBaseUrl">The base URL for the API which will be used to fetch devices.</param>
        /// <param name="webClient">The webclient for the API which will be used to fetch devices.</param>
        public AppZonesClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient)
            : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }
        /// <summary>
        /// Gets a image from the traffic server for the zoneId.
        /// </summary>
        /// <param name="zoneId">ZoneId.</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<byte[]> GetZoneImageAsync(Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            var image = await Client.GetZoneImageAsync(zoneId, cancellationToken).ConfigureAwait(false);
            // A missing image gives null rather than an empty array, so callers must check for
            // null.
            if (image == null)
            {
                return null;
            }
            // The whole image is buffered in memory before returning; the response stream itself
            // is not disposed here.
            using (var ms = new MemoryStream())
            {
                await image.Stream.CopyToAsync(ms).ConfigureAwait(false);
                var bytes = ms.ToArray();
                return bytes;
            }
        }

        /// <summary>
        /// Gets texts for the display for a particular zone.
        /// </summary>
        /// <param name="zoneId">The zone id</param>
        public async Task<string> GetZoneDisplayInformationAsync(Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            return await Client.GetZoneDisplayInformationAsync(zoneId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets a list of residents currently assigned to the zone.
        /// </summary>
        /// <param name="zoneId">The zone id</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<ICollection<GetZoneResidentItem>> GetResidentsAsync(Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            return await Client.GetResidentsAsync(zoneId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets a list of call options currently assigned to the zone.
        /// </summary>
        /// <param name="zoneId">The zone id</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<ICollection<CallOption>> GetCallOptionsAsync(Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            // The false flag is fixed, so callers cannot change that option through this wrapper.
            return await Client.GetCallOptionsAsync(zoneId, false, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets data related to zone
        /// </summary>
        /// <param name="zoneId">The zone id</param>
        /// <param name="include">Querystring parameter - Include navigation properties</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetZoneDetailsResponse> GetZoneDetailsAsync(Guid zoneId, string include, System.Threading.CancellationToken cancellationToken)
        {
            return await Client.GetZoneDetailsAsync(zoneId, include, cancellationToken).ConfigureAwait(false);
        }
    }
}
