/*
 * Exposes client-device operations such as logging, telemetry, device details, site selection,
 * event acknowledgement, device updates and push subscription. Most calls go through a lazily
 * built ClientsClient and pass a client identifier that defaults to "self";
 * UpdateSiteSelectionAsync and UpdateClientDeviceAsync pass the inherited Self instead. Push
 * subscription bypasses ClientsClient and sends its own HTTP request, authenticated with the Id,
 * Secret and Hostname properties, which must be set before it is called.
 */
using Newtonsoft.Json;
using Veltelio.UnityWebService.VeltelioPocketClient;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    public class AppClientsClient : AppBaseClient
    {
        private ClientsClient _client;
        private IWebClientCallback _webClient;

        public AppClientsClient(Veltelio.UnityWebService.Client.Utils.IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            this._webClient = webClient;
        }

        /// <summary>
        /// Created once from the base URL and HTTP client present at first use and kept afterwards.
        /// </summary>
        private ClientsClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new ClientsClient(this._apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        /// <summary>
        /// Id, Secret and Hostname are read only by SubscribeToPushNotificationsAsync.
        /// </summary>
        public Guid Id { get; set; }
        public string Secret { get; set; }
        public string Hostname { get; set; }

        /// <summary>
        /// The level defaults to "Error", and the call takes no cancellation token, so it cannot be
        /// cancelled from here.
        /// </summary>
        public async Task CreateLogEntryAsync(string message, string details, string level = "Error", string clientIdentifier = "self")
        {
            var createLogEntryRequest = new CreateLogEntryRequest() { Level = level, Message = message, Details = details };

            await this.Client.CreateLogEntryAsync(clientIdentifier, createLogEntryRequest).ConfigureAwait(false);
        }

        public async Task CreateTraceTelemetryAsync(CreateTraceTelemetryRequest createTraceTelemetryRequest, CancellationToken cancellationToken, string clientIdentifier = "self")
        {
            await this.Client.CreateTraceTelemetryAsync(clientIdentifier, createTraceTelemetryRequest, cancellationToken).ConfigureAwait(false);
        }

        public async Task CreateEventTelemetryAsync(string message, string details, string clientIdentifier = "self")
        {
            var createEventTelemetryRequest = new CreateEventTelemetryRequest() { Title = message, Details = details };

            await this.Client.CreateEventTelemetryAsync(clientIdentifier, createEventTelemetryRequest).ConfigureAwait(false);
        }

        public async Task CreateEventTelemetryAsync(CreateEventTelemetryRequest createEventTelemetryRequest, string clientIdentifier = "self")
        {
            await this.Client.CreateEventTelemetryAsync(clientIdentifier, createEventTelemetryRequest).ConfigureAwait(false);
        }

        /// <summary>
        /// Requests the "configuration" include unless the caller names another one.
        /// </summary>
        public async Task<GetClientDeviceDetailsResponse> GetClientDeviceDetailsAsync(string include = "configuration", string clientIdentifier = "self")
        {
            return await this.Client.GetClientDeviceDetailsAsync(clientIdentifier, include).ConfigureAwait(false);
        }

        public async Task UpdateSiteSelectionAsync(UpdateSiteSelection updateSiteSelection, CancellationToken cancellationToken)
        {
            await this.Client.UpdateSiteSelectionAsync(Self, updateSiteSelection, cancellationToken).ConfigureAwait(false);
        }

        public async Task AcknowledgeEventReceivedAsync(AcknowledgeEventNotificationReceived acknowledgeEventNotificationReceived, CancellationToken cancellationToken, string clientIdentifier = "self")
        {
            await this.Client.AcknowledgeEventReceivedAsync(clientIdentifier, acknowledgeEventNotificationReceived, cancellationToken).ConfigureAwait(false);
        }

        public async Task UpdateClientDeviceAsync(string deviceName, string phoneNumber, CancellationToken cancellationToken)
        {
            var request = new UpdateClientDeviceRequest()
            {
                Name = string.IsNullOrEmpty(deviceName) ? null : deviceName,
                PhoneNumber = phoneNumber
            };
            await this.Client.UpdateClientDeviceAsync(this.Self, request, cancellationToken).ConfigureAwait(false);
        }

        public async Task SubscribeToPushNotificationsAsync(string handle, HttpClient httpClient = null)
        {
            // Tracks whether the HttpClient was made here, so the finally block disposes only a
            // client this method owns and leaves a caller's client open.
            var disposeHttpClient = false;
            if (httpClient == null)
            {
                httpClient = new HttpClient();
                disposeHttpClient = true;
            }

            try
            {
                // Uses the Token scheme with the base64 of the UTF-8 text Id:Secret. On a caller's
                // client this overwrites its default Authorization header, and the header stays
                // set after the call.
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Token", Convert.ToBase64String(Encoding.UTF8.GetBytes($"{this.Id}:{this.Secret}")));
                // Serializes a one-element JSON array, [{"op":0,"path":handle}], and sends it as
                // UTF-8 application/json.
                using (var jsonContent = new StringContent(JsonConvert.SerializeObject(new[] { new { op = 0, path = handle } }), Encoding.UTF8, "application/json"))
                {
                    // Sends a PUT over HTTPS to the clients/self/pushnotification path on
                    // Hostname. Any non-success status is thrown as an HttpResponseException that
                    // carries the response.
                    var response = await httpClient.PutAsync($"https://{this.Hostname}/api/v1/clients/self/pushnotification", jsonContent).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new HttpResponseException(response);
                    }
                }
            }
            finally
            {
                if (disposeHttpClient)
                {
                    httpClient.Dispose();
                }
            }
        }
    }
}
