using System.Threading;
using System.Threading.Tasks;
using Veltelio.UnityWebService.Client.Utils;
using Veltelio.UnityWebService.VeltelioPocketClient;
using System;
using System.Collections.Generic;
using System.IO;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A wrapper to for the applications zone client API.
    /// </summary>
    public class AppZonesClient : AppBaseClient
    {
        IWebClientCallback _webClient;

        /// <summary>
        /// Built on first use and then kept, so a later change of base address is not seen by this
        /// wrapper.
        /// </summary>
        private ZonesClient _client;
        private ZonesClient Client
        {
            get
            {
                // Not locked: concurrent first calls may each build a client, and the last one
                // assigned is kept.
                if (_client == null)
                {
                    _client = new ZonesClient(_apiBaseUrl, _httpClient);
                }
                return _client;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="httpClient">The veltelio http client interface</param>
        /// <param name="apiBaseUrl">The api base url string</param>
        public AppZonesClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        /// <summary>
        /// Gets the zone image.
        /// </summary>
        /// <param name="zoneId">The zone id</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task<byte[]> GetZoneImageAsync(Guid zoneId, CancellationToken cancellationToken)
        {
            FileResponse imageStream = await Client.GetZoneImageAsync(zoneId, cancellationToken).ConfigureAwait(false);
            // A null response gives a null array rather than an empty one, so callers must check
            // for null.
            if (imageStream == null) return null;

            // The whole image is copied into memory before returning; the response's stream is not
            // disposed here.
            using (var ms = new MemoryStream())
            {
                // Copying does not take the cancellation token, so cancelling only affects the
                // request, not the copy.
                await imageStream.Stream.CopyToAsync(ms).ConfigureAwait(false);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Gets the zone display info.
        /// </summary>
        /// <param name="zoneId">The zone id</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task<string> GetZoneDisplayInformationAsync(Guid zoneId, CancellationToken cancellationToken)
        {
            return await Client.GetZoneDisplayInformationAsync(zoneId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets zone residents.
        /// </summary>
        /// <param name="zoneId">The zone id</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task<ICollection<GetZoneResidentItem>> GetResidentsAsync(Guid zoneId, CancellationToken cancellationToken)
        {
            return await Client.GetResidentsAsync(zoneId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets zone call options.
        /// </summary>
        /// <param name="zoneId">The zone id</param>
        /// <param name="cancellationToken">The cancellation token</param>
        public async Task<ICollection<CallOption>> GetCallOptionsAsync(Guid zoneId, CancellationToken cancellationToken)
        {
            // The flag is always false here.
            return await Client.GetCallOptionsAsync(zoneId, false, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the zone details
        /// </summary>
        /// <param name="zoneId">The zone GUID</param>
        /// <param name="include">The extra include parameter (ex: onlyactive)</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<GetZoneDetailsResponse> GetZoneDetailsAsync(Guid zoneId, string include, CancellationToken cancellationToken)
        {
            return await Client.GetZoneDetailsAsync(zoneId, include, cancellationToken).ConfigureAwait(false);
        }
    }
}
