/*
 * Thin async wrapper that forwards device, telemetry, log and site-selection calls to the
 * generated ClientsClient, filling in request objects and the client identifier. The ClientsClient
 * is created lazily on first use from the base URL and shared HTTP client held by AppBaseClient.
 * Authentication must therefore already be set on that HTTP client, because no method here adds
 * it. Every call awaits with ConfigureAwait(false), so continuations do not return to the caller's
 * context, and exceptions from the generated client pass through unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Veltelio.UnityWebService.Client;
using System.Net.Http.Headers;

namespace Veltelio
{
    public class AppClientsClient : AppBaseClient
    {

        private ClientsClient _client;
        private readonly IWebClientCallback _webClient;

        /// <summary>
        /// Built once from the _apiBaseUrl current at first access and reused afterwards. A later
        /// change of _apiBaseUrl, as made by AddAuthInfo, does not rebuild it.
        /// </summary>
        private ClientsClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new ClientsClient(_apiBaseUrl, _httpClient);
                }
                return _client;
            }
        }

        public AppClientsClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        /// <summary>
        /// Wraps the three strings in a CreateLogEntryRequest. The level defaults to "Error" and
        /// the identifier to "self", the same value as Self.
        /// </summary>
        public async Task CreateLogEntryAsync(string message, string details, string level = "Error", string clientIdentifier = "self")
        {
            var logEntryRequest = new CreateLogEntryRequest { Level = level, Message = message, Details = details };
            await Client.CreateLogEntryAsync(clientIdentifier, logEntryRequest).ConfigureAwait(false);
        }

        public async Task CreateTraceTelemetryAsync(CreateTraceTelemetryRequest createTraceTelemetryRequest, CancellationToken cancellationToken, string clientIdentifier = "self")
        {
            await Client.CreateTraceTelemetryAsync(clientIdentifier, createTraceTelemetryRequest, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Overload that builds the request from plain strings, mapping message to Title.
        /// </summary>
        public async Task CreateEventTelemetryAsync(string message, string details, string clientIdentifier = "self")
        {
            var eventEntryRequest = new CreateEventTelemetryRequest { Title = message, Details = details };
            await Client.CreateEventTelemetryAsync(clientIdentifier, eventEntryRequest).ConfigureAwait(false);
        }
        public async Task CreateEventTelemetryAsync(CreateEventTelemetryRequest createEventTelemetryRequest, string clientIdentifier = "self")
        {
            await Client.CreateEventTelemetryAsync(clientIdentifier, createEventTelemetryRequest).ConfigureAwait(false);
        }

        public async Task<GetClientDeviceDetailsResponse> GetClientDeviceDetailsAsync(string include = "configuration", string clientIdentifier = "self")
        {
            return await Client.GetClientDeviceDetailsAsync(clientIdentifier, include).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike most calls here, the identifier is fixed to Self and cannot be chosen by the
        /// caller.
        /// </summary>
        public async Task UpdateSiteSelectionAsync(UpdateSiteSelection updateSiteSelection, CancellationToken cancellationToken)
        {
            await Client.UpdateSiteSelectionAsync(Self, updateSiteSelection, cancellationToken).ConfigureAwait(false);
        }

        public async Task AcknowledgeEventReceivedAsync(AcknowledgeEventNotificationReceived acknowledgeEventNotificationReceived, CancellationToken cancellationToken, string clientIdentifier = "self")
        {
            await Client.AcknowledgeEventReceivedAsync(clientIdentifier, acknowledgeEventNotificationReceived, cancellationToken).ConfigureAwait(false);
        }

        public async Task UpdateClientDeviceAsync(string deviceName, string phoneNumber, CancellationToken cancellationToken)
        {
            // An empty or null device name is sent as null, while the phone number is passed as
            // given, including when empty.
            var entity = new UpdateClientDeviceRequest()
            {
                Name = string.IsNullOrEmpty(deviceName) ? null : deviceName,
                PhoneNumber = phoneNumber
            };
            await Client.UpdateClientDeviceAsync(Self, entity, cancellationToken).ConfigureAwait(false);
        }
    }
}
