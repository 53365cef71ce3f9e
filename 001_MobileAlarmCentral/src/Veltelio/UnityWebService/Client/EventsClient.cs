#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for alarms and alerts: active list, details, journal, history, acceptance and state, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class EventsClient : VeltelioClientBase
    {
        public EventsClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// GET v1/events/active?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetActiveAlarmsResponse> GetActiveEventsAsync(string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/events/active");
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetActiveAlarmsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/events/{eventId}?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetEventDetailsResponse> GetEventDetailsAsync(System.Guid eventId, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/events/{eventId}");
            ReplacePathParameter(urlBuilder_, "eventId", eventId);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetEventDetailsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/events/{eventId}/rulesdescription
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetEventRulesDescriptionResponse> GetEventRulesDescriptionAsync(System.Guid eventId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/events/{eventId}/rulesdescription");
            ReplacePathParameter(urlBuilder_, "eventId", eventId);
            return await SendAsync<GetEventRulesDescriptionResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/events/{eventId}/journal
        /// </summary>
        public virtual async System.Threading.Tasks.Task CreateJournalEntryAsync(System.Guid eventId, CreateEventJournalEntryRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/events/{eventId}/journal");
            ReplacePathParameter(urlBuilder_, "eventId", eventId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/events/{eventId}/accepted
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdateAlarmAcceptedAsync(System.Guid eventId, UpdateAlarmAcceptedRequest body)
        {
            return UpdateAlarmAcceptedAsync(eventId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/events/{eventId}/accepted
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateAlarmAcceptedAsync(System.Guid eventId, UpdateAlarmAcceptedRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/events/{eventId}/accepted");
            ReplacePathParameter(urlBuilder_, "eventId", eventId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/events/{eventId}
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdateEventAsync(System.Guid eventId, UpdateEventRequest body)
        {
            return UpdateEventAsync(eventId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/events/{eventId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateEventAsync(System.Guid eventId, UpdateEventRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/events/{eventId}");
            ReplacePathParameter(urlBuilder_, "eventId", eventId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/events/{eventId}/attachments/{attachmentId}
        /// </summary>
        public virtual System.Threading.Tasks.Task<FileResponse> GetEventAttachmentsAsync(System.Guid eventId, long attachmentId)
        {
            return GetEventAttachmentsAsync(eventId, attachmentId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/events/{eventId}/attachments/{attachmentId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task<FileResponse> GetEventAttachmentsAsync(System.Guid eventId, long attachmentId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/events/{eventId}/attachments/{attachmentId}");
            ReplacePathParameter(urlBuilder_, "eventId", eventId);
            ReplacePathParameter(urlBuilder_, "attachmentId", attachmentId);
            return await SendForFileAsync("GET", FinishUrl(urlBuilder_), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/events/{eventId}/phonecallback
        /// </summary>
        public virtual async System.Threading.Tasks.Task CreateEventPhoneCallbackAsync(System.Guid eventId, string phoneNumber, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/events/{eventId}/phonecallback");
            ReplacePathParameter(urlBuilder_, "eventId", eventId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, phoneNumber, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/sites/{siteId}/journalconfig
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<JournalSiteConfigEntry>> GetSiteJournalConfigAsync(string siteId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/sites/{siteId}/journalconfig");
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            return await SendAsync<System.Collections.Generic.ICollection<JournalSiteConfigEntry>>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/sites/{siteId}/eventconfig
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetSiteEventConfigResponse> GetSiteEventConfigAsync(string siteId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/sites/{siteId}/eventconfig");
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            return await SendAsync<GetSiteEventConfigResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/sites/{siteId}/events/history?categories=&amp;pageNumber=&amp;pageSize=&amp;performedBy=&amp;zone=&amp;eventTypes=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetEventHistoryResponse> GetSiteHistoricEventsAsync(string siteId, System.Collections.Generic.IEnumerable<EventCategory> categories, int? pageNumber, int? pageSize, string performedBy, string zone, string eventTypes, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/sites/{siteId}/events/history");
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            AppendQueryParameters(urlBuilder_, "categories", categories);
            AppendQueryParameter(urlBuilder_, "pageNumber", pageNumber);
            AppendQueryParameter(urlBuilder_, "pageSize", pageSize);
            AppendQueryParameter(urlBuilder_, "performedBy", performedBy);
            AppendQueryParameter(urlBuilder_, "zone", zone);
            AppendQueryParameter(urlBuilder_, "eventTypes", eventTypes);
            return await SendAsync<GetEventHistoryResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
