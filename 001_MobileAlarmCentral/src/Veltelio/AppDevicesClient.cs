/*
 * Forwards device operations to a DevicesClient, which is built on first use from the base class's
 * URL and HTTP client. Adding or removing a device passes the base class's Self value with the
 * identifier. Detail lookups pass the include string through unchanged.
 */
using Veltelio.UnityWebService.Client;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Veltelio
{
    public class AppDevicesClient : AppBaseClient
    {
        private IWebClientCallback _webClient;
        private DevicesClient _client;

        /// <summary>
        /// Built lazily and then reused for every call from this instance.
        /// </summary>
        private DevicesClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new DevicesClient(_apiBaseUrl, _httpClient);
                }
                return _client;
            }
        }

        public AppDevicesClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient)
            : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        /// <summary>
        /// allowReassign is forwarded as given, including null, and this method adds no default of
        /// its own.
        /// </summary>
        public async Task AddDeviceToUserAsync(string deviceIdentifier, bool? allowReassign, CancellationToken cancellationToken)
        {
            await Client.AddDeviceToUserAsync(deviceIdentifier, Self, allowReassign, cancellationToken).ConfigureAwait(false);
        }

        public async Task RemoveDeviceFromUserAsync(string deviceIdentifier, CancellationToken cancellationToken)
        {
            await Client.RemoveDeviceFromUserAsync(deviceIdentifier, Self, cancellationToken).ConfigureAwait(false);
        }
        /// <summary>
        /// Both the identifier and the include string are forwarded unchanged, and this wrapper
        /// does no checking of its own.
        /// </summary>
        public async Task<GetDeviceDetailsResponse> GetDeviceDetailsAsync(string deviceIdentifier, string include, CancellationToken cancellationToken)
        {
            return await Client.GetDeviceDetailsAsync(deviceIdentifier, include, cancellationToken).ConfigureAwait(false);
        }
    }
}
