/*
 * Starts SIP sessions between two SIP devices by building a CreateSipSessionRequest and awaiting a
 * lazily built SipCallsClient. The category and device identifiers come from the parameters, while
 * callOption supplies only the transport's audio and video flags.
 */
using Veltelio.UnityWebService.VeltelioPocketClient;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    public class AppSipCallsClient : AppBaseClient
    {
        private SipCallsClient _client;
        private IWebClientCallback _webClient;

        private SipCallsClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new SipCallsClient(this._apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        public AppSipCallsClient(Veltelio.UnityWebService.Client.Utils.IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            this._webClient = webClient;
        }

        /// <summary>
        /// Creates the SIP session asynchronous.
        /// </summary>
        /// <param name="callOption">The call option.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="EventId">The event identifier.</param>
        /// <returns></returns>
        public async Task<CreateSipSessionRequest> CreateSipSessionAsync(CallOption callOption, CallCategory callCategory, string fromSipDeviceIdentifier, string toSipDeviceIdentifier, CancellationToken cancellationToken, bool? enableAudioOut = null, Guid? EventId = null)
        {
            // Only the two media flags are read from this option; its number, transport and type
            // are not part of a SIP request.
            CallTransportOption option = callOption.TransportOptions;
            var request = new CreateSipSessionRequest()
            {
                CallCategory = callCategory,
                FromSipDeviceIdentifier = fromSipDeviceIdentifier,
                ToSipDeviceIdentifier = toSipDeviceIdentifier,
                EnableAudioOut = enableAudioOut ?? option.TargetCanSendAudioToClient,
                EnableVideoOut = option.TargetCanSendVideoToClient,
                SourceEventId = EventId,
            };
            // Yields whatever SipCallsClient.CreateSipSessionAsync returns, which is typed as
            // CreateSipSessionRequest.
            return await Client.CreateSipSessionAsync(request, cancellationToken).ConfigureAwait(false);
        }
    }
}
