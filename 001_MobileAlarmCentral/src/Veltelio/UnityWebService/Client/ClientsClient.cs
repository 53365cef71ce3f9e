#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for the client device: log, telemetry, configuration, push, SIP and status, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class ClientsClient : VeltelioClientBase
    {
        public ClientsClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// POST v1/clients/{clientId}/log
        /// </summary>
        public virtual System.Threading.Tasks.Task CreateLogEntryAsync(string clientId, CreateLogEntryRequest body)
        {
            return CreateLogEntryAsync(clientId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/log
        /// </summary>
        public virtual async System.Threading.Tasks.Task CreateLogEntryAsync(string clientId, CreateLogEntryRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/log");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/telemetry/trace
        /// </summary>
        public virtual async System.Threading.Tasks.Task CreateTraceTelemetryAsync(string clientId, CreateTraceTelemetryRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/telemetry/trace");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/telemetry/event
        /// </summary>
        public virtual System.Threading.Tasks.Task CreateEventTelemetryAsync(string clientId, CreateEventTelemetryRequest body)
        {
            return CreateEventTelemetryAsync(clientId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/telemetry/event
        /// </summary>
        public virtual async System.Threading.Tasks.Task CreateEventTelemetryAsync(string clientId, CreateEventTelemetryRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/telemetry/event");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/telemetry/pageview
        /// </summary>
        public virtual async System.Threading.Tasks.Task CreatePageViewTelemetryAsync(string clientId, CreatePageViewTelemetryRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/telemetry/pageview");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/clients/{clientId}?include=
        /// </summary>
        public virtual System.Threading.Tasks.Task<GetClientDeviceDetailsResponse> GetClientDeviceDetailsAsync(string clientId, string include)
        {
            return GetClientDeviceDetailsAsync(clientId, include, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/clients/{clientId}?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetClientDeviceDetailsResponse> GetClientDeviceDetailsAsync(string clientId, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetClientDeviceDetailsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/clients/{clientId}/siteselection
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateSiteSelectionAsync(string clientId, UpdateSiteSelection body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/siteselection");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/eventreceived
        /// </summary>
        public virtual async System.Threading.Tasks.Task AcknowledgeEventReceivedAsync(string clientId, AcknowledgeEventNotificationReceived body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/eventreceived");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/clients/{clientId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateClientDeviceAsync(string clientId, UpdateClientDeviceRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/clients/{clientId}/pushnotification
        /// </summary>
        public virtual System.Threading.Tasks.Task RegisterPushNotificationAsync(string clientId, System.Collections.Generic.IEnumerable<ClientPushRegistration> body)
        {
            return RegisterPushNotificationAsync(clientId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/clients/{clientId}/pushnotification
        /// </summary>
        public virtual async System.Threading.Tasks.Task RegisterPushNotificationAsync(string clientId, System.Collections.Generic.IEnumerable<ClientPushRegistration> body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/pushnotification");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/clients/{clientId}/configuration
        /// </summary>
        public virtual System.Threading.Tasks.Task<GetClientConfigurationResponse> GetClientConfigurationAsync(string clientId)
        {
            return GetClientConfigurationAsync(clientId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/clients/{clientId}/configuration
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetClientConfigurationResponse> GetClientConfigurationAsync(string clientId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/configuration");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            return await SendAsync<GetClientConfigurationResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/clients/{clientId}/softwareupdate
        /// </summary>
        public virtual System.Threading.Tasks.Task<GetClientSoftwareUpdateResponse> GetSoftwareUpdateAsync(string clientId)
        {
            return GetSoftwareUpdateAsync(clientId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/clients/{clientId}/softwareupdate
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetClientSoftwareUpdateResponse> GetSoftwareUpdateAsync(string clientId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/softwareupdate");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            return await SendAsync<GetClientSoftwareUpdateResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/sip
        /// </summary>
        public virtual System.Threading.Tasks.Task<RegisterClientForSipResponse> RegisterForSipAsync(string clientId)
        {
            return RegisterForSipAsync(clientId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/sip
        /// </summary>
        public virtual async System.Threading.Tasks.Task<RegisterClientForSipResponse> RegisterForSipAsync(string clientId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/sip");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            return await SendAsync<RegisterClientForSipResponse>("POST", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE v1/clients/{clientId}/sip
        /// </summary>
        public virtual System.Threading.Tasks.Task UnregisterFromSipAsync(string clientId)
        {
            return UnregisterFromSipAsync(clientId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// DELETE v1/clients/{clientId}/sip
        /// </summary>
        public virtual async System.Threading.Tasks.Task UnregisterFromSipAsync(string clientId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/sip");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("DELETE", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/status
        /// </summary>
        public virtual System.Threading.Tasks.Task ReportStatusPOSTAsync(string clientId, ReportStatusRequest body)
        {
            return ReportStatusPOSTAsync(clientId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/clients/{clientId}/status
        /// </summary>
        public virtual async System.Threading.Tasks.Task ReportStatusPOSTAsync(string clientId, ReportStatusRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/clients/{clientId}/status");
            ReplacePathParameter(urlBuilder_, "clientId", clientId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
