/*
 * Wraps the calls endpoints of a CallsClient for the app. Each public method turns its arguments
 * into a request object or identifier and awaits the lazily built inner client. Both
 * CreatePhoneCallAsync overloads read transport, type and target from a CallOption, but they
 * differ in where the phone number comes from and in whether media settings are sent. All awaits
 * use ConfigureAwait(false), so continuations do not return to the caller's synchronization
 * context.
 */
using Veltelio.UnityWebService.VeltelioPocketClient;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    public class AppCallsClient : AppBaseClient
    {
        private CallsClient _client;
        private IWebClientCallback _webClient;

        /// <summary>
        /// Builds the CallsClient on first access from the inherited base URL and HTTP client, then
        /// reuses it, so a later change to _apiBaseUrl does not reach a client that is already
        /// built.
        /// </summary>
        private CallsClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new CallsClient(this._apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        public AppCallsClient(Veltelio.UnityWebService.Client.Utils.IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            this._webClient = webClient;
        }

        /// <summary>
        /// Creates this phone call asynchronous.
        /// </summary>
        /// <param name="callOption">The call option.</param>
        /// <param name="videoOutMode">The video out mode.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="EventId">The event identifier.</param>
        /// <returns></returns>
        public async Task<CreateCallResponse> CreatePhoneCallAsync(CallOption callOption, ImageMode videoOutMode, CancellationToken cancellationToken, Guid? EventId = null)
        {
            // The number, transport, type and both audio and video flags come from this option,
            // while the category and target come from callOption itself.
            CallTransportOption option = callOption.TransportOptions;

            CreateCallRequest request = new CreateCallRequest()
            {
                CallCategory = callOption.Category,
                Transport = option.Transport,
                CallType = option.Type,
                VideoOutMode = videoOutMode,
                PhoneNumber = option.Number,
                TargetId = callOption.TargetId,
                EnableAudioOut = option.TargetCanSendAudioToClient,
                EnableVideoOut = option.TargetCanSendVideoToClient,
                SourceEventId = EventId,
            };
            return await Client.CreateCallAsync(request, cancellationToken).ConfigureAwait(false);
        }

        public async Task<CreateCallResponse> CreatePhoneCallAsync(CallOption callOption, string number, CancellationToken cancellationToken, Guid? EventId = null)
        {
            CallTransportOption option = callOption.TransportOptions;

            // Unlike the other overload, this request uses the caller's number instead of the
            // option's and sets neither VideoOutMode nor the audio and video flags, so those keep
            // their default values.
            CreateCallRequest request = new CreateCallRequest()
            {
                CallCategory = callOption.Category,
                Transport = option.Transport,
                CallType = option.Type,
                PhoneNumber = number,
                TargetId = callOption.TargetId,
                SourceEventId = EventId,
            };
            return await Client.CreateCallAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes the call asynchronous.
        /// </summary>
        /// <param name="callId">The call identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task DeleteCallAsync(Guid callId, CancellationToken cancellationToken)
        {
            await Client.DeleteCallAsync(callId, cancellationToken).ConfigureAwait(false);
        }
    }
}
