using Veltelio.UnityWebService.VeltelioPocketClient;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Reads and writes alarm events, journals and event configuration for the current site.
    /// </summary>
    public class AppEventsClient : AppBaseClient
    {
        private EventsClient _client;
        private IWebClientCallback _webClient;

        private EventsClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new EventsClient(this._apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        public AppEventsClient(Veltelio.UnityWebService.Client.Utils.IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            this._webClient = webClient;
        }

        /// <summary>
        /// Site-scoped calls here always use Self as the site identifier.
        /// </summary>
        public async Task<ICollection<JournalSiteConfigEntry>> GetJournalConfigAsync(CancellationToken cancellationToken)
        {
            return await Client.GetSiteJournalConfigAsync(Self, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Creates the journal entry asynchronously.
        /// </summary>
        /// <param name="createEventJournalEntryRequest"></param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="eventId">The event identifier.</param>
        /// <returns></returns>
        public async Task CreateJournalEntryAsync(Guid eventId, CreateEventJournalEntryRequest createEventJournalEntryRequest, CancellationToken cancellationToken)
        {
            await Client.CreateJournalEntryAsync(eventId, createEventJournalEntryRequest, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the site events asynchronous.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="performedByUserIdentifier">The performed by user identifier.</param>
        /// <param name="zoneIdentifier">The zone identifier.</param>
        /// <returns></returns>
        public async Task<GetEventHistoryResponse> GetSiteHistoricEventsAsync(string performedByUserIdentifier, string zoneIdentifier, CancellationToken cancellationToken, int? pageNumber = 1, int? pageSize = 20)
        {
            // Only the Alarm category is requested, so other event categories never appear in this
            // history.
            var category = new List<EventCategory>();
            category.Add(EventCategory.Alarm);
            // Defaults ask for the first page of 20; an empty string is always passed for the
            // extra filter.
            return await Client.GetSiteHistoricEventsAsync(Self, category, pageNumber, pageSize, performedByUserIdentifier, zoneIdentifier, string.Empty, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the active events asynchronously.
        /// </summary>
        /// <param name="include">The include.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task<GetActiveAlarmsResponse> GetActiveEventsAsync(string include, CancellationToken cancellationToken)
        {
            // Unlike the site calls, this takes no site identifier and passes include through
            // unchanged.
            return await Client.GetActiveEventsAsync(include, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the event details asynchronous.
        /// </summary>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="include">The include.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task<GetEventDetailsResponse> GetEventDetailsAsync(Guid eventId, string include, CancellationToken cancellationToken)
        {
            return await Client.GetEventDetailsAsync(eventId, include, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the event rules description.
        /// </summary>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        public async Task<GetEventRulesDescriptionResponse> GetEventRulesDescriptionAsync(Guid eventId, CancellationToken cancellationToken)
        {
            return await Client.GetEventRulesDescriptionAsync(eventId, cancellationToken).ConfigureAwait(false);
        }

        public async Task<GetSiteEventConfigResponse> GetSiteEventConfigAsync(CancellationToken cancellationToken)
        {
            return await Client.GetSiteEventConfigAsync(Self, cancellationToken).ConfigureAwait(false);
        }
    }
}
