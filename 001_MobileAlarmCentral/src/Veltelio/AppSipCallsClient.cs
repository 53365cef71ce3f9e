/*
 * Turns a CallOption, a call category and the two SIP device identifiers into a
 * CreateSipSessionRequest, and sends it through a SipCallsClient created on first use. Audio-out
 * can be overridden per call, while video-out always follows the option.
 */
using Veltelio.UnityWebService.Client;
using Veltelio.Util;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Veltelio
{
    public class AppSipCallsClient : AppBaseClient
    {
        private IWebClientCallback _webClient;
        private SipCallsClient _client;

        /// <summary>
        /// Built lazily and then reused for the instance's lifetime.
        /// </summary>
        private SipCallsClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new SipCallsClient(_apiBaseUrl, _httpClient);
                }
                return _client;
            }
        }

        public AppSipCallsClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient)
            : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        /// <summary>
        /// enableAudioOut wins when it is given: false with TargetCanSendAudio true sends false,
        /// and null falls back to TargetCanSendAudio. EventId is forwarded as SourceEventId, null
        /// included.
        /// </summary>
        public async Task<CreateSipSessionRequest> CreateSipSessionAsync(CallOption callOption, CallCategory callCategory, string fromSipDeviceIdentifier, string
                toSipDeviceIdentifier, CancellationToken cancellationToken, bool? enableAudioOut = null, Guid? EventId = null)
        {
            var sipSessionRequest = new CreateSipSessionRequest()
            {
                CallCategory = callCategory,
                FromSipDeviceIdentifier = fromSipDeviceIdentifier,
                ToSipDeviceIdentifier = toSipDeviceIdentifier,
                EnableAudioOut = enableAudioOut ?? callOption.TargetCanSendAudio,
                EnableVideoOut = callOption.TargetCanSendVideo,
                SourceEventId = EventId
            };

            return await Client.CreateSipSessionAsync(sipSessionRequest, cancellationToken).ConfigureAwait(false);
        }
    }
}
