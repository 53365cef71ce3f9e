/*
 * Wraps an EventsClient, which is built on first use from the base class's URL and HTTP client. It
 * covers journal configuration and entries, event history, active events, event details, rule
 * descriptions and site event configuration. Site-scoped calls pass the base class's Self value,
 * and per-event calls pass the event id. GetSiteHistoricEventsAsync is the only method that shapes
 * its request: it fixes the category filter, the paging defaults and the event-type filter before
 * forwarding.
 */
using Veltelio.UnityWebService.Client;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Veltelio
{
    public class AppEventsClient : AppBaseClient
    {
        private IWebClientCallback _webClient;
        private EventsClient _client;

        /// <summary>
        /// Created on first access and then reused for every call from this instance.
        /// </summary>
        private EventsClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = new EventsClient(_apiBaseUrl, _httpClient);
                }
                return _client;
            }
        }

        public AppEventsClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient)
            : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        public async Task<ICollection<JournalSiteConfigEntry>> GetJournalConfigAsync(CancellationToken cancellationToken)
        {
            return await Client.GetSiteJournalConfigAsync(Self, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes a journal entry against the given event and sends the request object exactly as
        /// passed.
        /// </summary>
        public async Task CreateJournalEntryAsync(Guid eventId, CreateEventJournalEntryRequest createEventJournalEntryRequest, CancellationToken cancellationToken)
        {
            await Client.CreateJournalEntryAsync(eventId, createEventJournalEntryRequest, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The defaults ask for page 1 with 20 entries. Passing null explicitly forwards null, not
        /// these defaults.
        /// </summary>
        public async Task<GetEventHistoryResponse> GetSiteHistoricEventsAsync(string performedByUserIdentifier, string zoneIdentifier, CancellationToken cancellationToken, 
            int? pageNumber = 1, int? pageSize = 20)
        {
            // The category list only ever holds Alarm, so history from this method never includes
            // other categories, whatever the arguments.
            var eventCategories = new List<EventCategory>();
            eventCategories.Add(EventCategory.Alarm);

            return await Client.GetSiteHistoricEventsAsync(
                Self, 
                eventCategories,
                pageNumber, 
                pageSize, 
                performedByUserIdentifier, 
                zoneIdentifier, 
                //No event types
                string.Empty, 
                cancellationToken)
                .ConfigureAwait(false);
        }

        public async Task<GetActiveAlarmsResponse> GetActiveEventsAsync(string include, CancellationToken cancellationToken)
        {
            return await Client.GetActiveEventsAsync(include, cancellationToken).ConfigureAwait(false);
        }

        public async Task<GetEventDetailsResponse> GetEventDetailsAsync(Guid eventId, string include, CancellationToken cancellationToken)
        {
            return await Client.GetEventDetailsAsync(eventId, include, cancellationToken).ConfigureAwait(false);
        }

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
