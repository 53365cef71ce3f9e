/*
 * Builds call requests from a CallOption and sends them through a CallsClient, which is created on
 * first use from the base class's URL and HTTP client. One CreatePhoneCallAsync overload sends the
 * option's number, the target audio and video flags and a chosen video-out mode. The other takes
 * the number as an argument and leaves the audio and video fields unset. DeleteCallAsync passes a
 * call id straight through.
 */
using Veltelio.UnityWebService.Client;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Veltelio
{
    public class AppCallsClient : AppBaseClient
    {
        private IWebClientCallback _webClient;
        private CallsClient _client;

        /// <summary>
        /// Created on first access and then reused, so every call from one instance goes through
        /// the same CallsClient.
        /// </summary>
        private CallsClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new CallsClient(_apiBaseUrl, _httpClient);
                }
                return _client;
            }
        }

        public AppCallsClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient)
            : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        public async Task<CreateCallResponse> CreatePhoneCallAsync(CallOption callOption, ImageMode videoOutMode, CancellationToken cancellationToken,
                Guid? EventId = null)
        {
            // Only the first entry of Categories is sent. An empty list gives the element type's
            // default, and a null list makes FirstOrDefault throw.
            var request = new CreateCallRequest()
            {
                CallCategory = callOption.Categories.FirstOrDefault(),
                Transport = callOption.Transport,
                CallType = callOption.Type,
                VideoOutMode = videoOutMode,
                PhoneNumber = callOption.Number,
                TargetId = callOption.TargetId,
                EnableAudioOut = callOption.TargetCanSendAudio,
                EnableVideoOut = callOption.TargetCanSendVideo,
                SourceEventId = EventId
            };

            // ConfigureAwait(false) lets the continuation run off the caller's context, so the
            // rest of the call does not need a UI thread to resume.
            return await Client.CreateCallAsync(request, cancellationToken).ConfigureAwait(false);
        }

        public async Task<CreateCallResponse> CreatePhoneCallAsync(CallOption callOption, string number, CancellationToken cancellationToken,
                Guid? EventId = null)
        {
            //since video isn't set it will be audio only call
            var request = new CreateCallRequest()
            {
                CallCategory = callOption.Categories.FirstOrDefault(),
                Transport = callOption.Transport,
                CallType = callOption.Type,
                PhoneNumber = number,
                TargetId = callOption.TargetId,
                SourceEventId = EventId
            };

            return await Client.CreateCallAsync(request, cancellationToken).ConfigureAwait(false);
        }

        public async Task DeleteCallAsync(Guid callId, CancellationToken cancellationToken)
        {
            await Client.DeleteCallAsync(callId, cancellationToken).ConfigureAwait(false);
        }
    }
}
