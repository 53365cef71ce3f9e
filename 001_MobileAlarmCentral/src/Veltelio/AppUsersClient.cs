using System;
using System.Threading.Tasks;
using Veltelio.UnityWebService.Client;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace Veltelio
{
    /// <summary>
    /// Client for interacting with a users resource through an <see cref="IVeltelioHttpClient"/> instance.
    /// </summary>
    public class AppUsersClient : AppBaseClient
    {
        /// <summary>
        /// Built on first use and kept for the life of this instance, tied to the URL seen at that
        /// moment.
        /// </summary>
        private UsersClient _client;
        private IWebClientCallback _webClient;

        private UsersClient Client
        {
            get
            {
                if (_client == null)
                {
                    // No lock guards this, so concurrent first calls may create more than one
                    // UsersClient.
                    _client = new UsersClient(_apiBaseUrl, _httpClient);
                }

                return _client;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppUsersClient"/> class.
        /// </summary>
        /// <param name="httpClient">HTTP client that will be used to authenticate requests.</param>
        /// <param name="apiBaseUrl">The base URL for the API which will be used to fetch devices.</param>
        /// <param name="webClient">The webclient for the API which will be used to fetch devices.</param>
        public AppUsersClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient)
            : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }
        /// <summary>
        /// GetUserDetailsAsync
        /// </summary>
        /// <returns>Dictionary</returns>
        public async Task<Dictionary<string, string>> GetUserDetailsAsync()
        {
            // An empty dictionary is returned when the service gives back null, so callers must
            // handle missing keys rather than null.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // This overload passes no cancellation token and has no ConfigureAwait(false), so it
            // resumes on the caller's context and cannot be cancelled.
            var result = await Client.GetUserDetailsAsync(Self, "address", System.Threading.CancellationToken.None);
            if (result != null)
            {
                // Values may be null when the field is absent, but the key is still added; Add
                // would throw only on a duplicate key, and each key here appears once.
                dict.Add("UserIdKey", result.UserId.ToString());
                dict.Add("NameKey", result.Name?.ToString());
                dict.Add("UserNameKey", result.Username?.ToString());
                dict.Add("EmailAddressKey", result.EmailAddress?.ToString());
                dict.Add("LanguageCodeKey", result.LanguageCode?.ToString());
                dict.Add("PhoneNumberKey", result.PhoneNumber?.ToString());
                // The address keys are null whenever BillingAddress is null, because of the
                // null-conditional chain.
                dict.Add("AddressLine1Key", result.BillingAddress?.AddressLine1?.ToString());
                dict.Add("AddressLine2Key", result.BillingAddress?.AddressLine2?.ToString());
                dict.Add("PostalCodeKey", result.BillingAddress?.PostalCode?.ToString());
                dict.Add("PostalAreaKey", result.BillingAddress?.PostalArea?.ToString());
                dict.Add("CountryKey", result.BillingAddress?.Country?.ToString());
            }

            return dict;
        }

        /// <summary>
        /// Gets the user details.
        /// </summary>
        /// <param name="include">Include properties to take with</param>
        /// <param name="userId">If the userId is null,it gets the user details for the current logged in user.</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetUserDetailsResponse> GetUserDetailsAsync(string include, System.Threading.CancellationToken cancellationToken, string userId = null)
        {
            // A null userId falls back to Self, which targets the logged-in user.
            return await Client.GetUserDetailsAsync(userId ?? Self, include, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GetUserSiteInfoAsync
        /// </summary>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetUserSiteInfoResponse> GetUserSiteInfoAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Self fills both the user and the site position, and the include list is fixed to
            // zones and access.
            return await Client.GetUserSiteInfoAsync(Self, Self, "zones, access", cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GetResidentRelativeNotificationRuleAsync
        /// </summary>
        /// <param name="residentId">Id of the resident you want to check information on.</param>
        /// <param name="relativeUserId">Id of the relative you want to check information on.</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetRelativeNotificationRuleResponse> GetResidentRelativeNotificationRuleAsync(Guid residentId, string relativeUserId, System.Threading.CancellationToken cancellationToken)
        {
            // The argument order is swapped relative to this method's parameters: the relative's
            // id goes first, then the resident's.
            return await Client.GetResidentRelativeNotificationRuleAsync(relativeUserId, residentId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GetRelativesAvailabilityAsync
        /// </summary>
        /// <param name="relatives">Relatives.</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<List<GetUserAvailabilityResponse>> GetRelativesAvailabilityAsync(ICollection<ResidentRelativeEntry> relatives, System.Threading.CancellationToken cancellationToken)
        {
            List<GetUserAvailabilityResponse> availabilities = new List<GetUserAvailabilityResponse>();
            // Relatives are fetched one at a time in order, so total time grows with the count; an
            // empty collection returns an empty list with no calls made.
            foreach (var relative in relatives)
            {
                var availability = await Client.GetUserAvailabilityAsync(relative.UserId.ToString(), cancellationToken).ConfigureAwait(false);
                // Null responses are dropped, so the result can hold fewer entries than there were
                // relatives and indexes need not line up.
                if (availability != null)
                {
                    availabilities.Add(availability);
                }
            }
            return availabilities;
        }

        /// <summary>
        /// SetResidentRelativeNotificationRuleAsync
        /// </summary>
        public async Task SetResidentRelativeNotificationRuleAsync(string relativeUserId, Guid residentId, RelativeRule relativeRule, System.Threading.CancellationToken cancellationToken)
        {
            await Client.SetResidentRelativeNotificationRuleAsync(relativeUserId, residentId, relativeRule, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets avilability
        /// </summary>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetUserAvailabilityResponse> GetUserAvailabilityAsync(System.Threading.CancellationToken cancellationToken)
        {
            return await Client.GetUserAvailabilityAsync(Self, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets a user as away.
        /// </summary>
        /// <param name="enabled">If enabled as expecting default action to be won't answer</param>
        /// <param name="awayUntilUtc">If enabled set the date in utc for how long as expecting default action will won't answer.</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<AvailabilitySettings> SetUserAvailabilityAsync(Availability enabled, DateTime? awayUntilUtc, System.Threading.CancellationToken cancellationToken)
        {
            // The window starts at local midnight today converted to UTC, not at the current
            // moment; for example, in UTC+2 it starts at 22:00 UTC the day before. A null
            // awayUntilUtc leaves the end open.
            var availability = new AvailabilitySettings { Availability = enabled, FromUtc = DateTime.Today.ToUniversalTime(), ToUtc = awayUntilUtc };
            await Client.SetUserAvailabilityAsync(Self, availability, cancellationToken).ConfigureAwait(false);
            // The sent settings are returned as built locally, not as echoed by the server.
            return availability;
        }

        /// <summary>
        /// Gets the relative relative list.
        /// </summary>
        /// <returns>The relative relative list.</returns>
        /// <param name="residentUserId">Resident identifier.</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<ICollection<ResidentRelativeEntry>> GetRelativeResidentRelativesAsync(Guid residentUserId, System.Threading.CancellationToken cancellationToken)
        {
            // Availability and notification rules are always requested alongside each relative.
            return await Client.GetResidentRelativesAsync(Self, residentUserId, "availability,notificationrule", cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets list of call options for the specific resident
        /// </summary>
        /// <param name="residentUserId">The resident id</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<ICollection<CallOption>> GetResidentCallOptionsAsync(Guid residentUserId, System.Threading.CancellationToken cancellationToken)
        {
            return await Client.GetResidentCallOptionsAsync(Self, residentUserId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets a collection of employees.
        /// </summary>
        /// <param name="include">Querystring parameter - Include navigation properties (Ex. "coordinates,resident")</param>
        /// <param name="pageNumber">Querystring parameter - Pagenumber for the request.</param>
        /// <param name="pageSize">Querystring parameter - Number of items per page.</param>    
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetSiteEmployeesResponse> GetSiteEmployeesAsync(string include, int? pageNumber, int? pageSize, IEnumerable<ClientType> filterLoggedIntoClientTypes, System.Threading.CancellationToken cancellationToken)
        {
            // The empty string fills a query parameter of the generated client that this wrapper
            // does not expose.
            return await Client.GetSiteEmployeesAsync(Self, include, pageNumber, pageSize, string.Empty, filterLoggedIntoClientTypes, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets a collection of residents.
        /// </summary>
        /// <param name="include">Querystring parameter - Include navigation properties (Ex. "coordinates,resident")</param>
        /// <param name="pageNumber">Querystring parameter - Pagenumber for the request.</param>
        /// <param name="pageSize">Querystring parameter - Number of items per page.</param>
        /// <param name="searchTerm">Querystring parameter - Term to search by</param> 
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetSiteResidentsResponse> GetSiteResidentsAsync(string include, int? pageNumber, int? pageSize, string searchTerm, System.Threading.CancellationToken cancellationToken)
        {
            // The primary zone is always requested as a second include, on top of whatever the
            // caller passes.
            return await Client.GetSiteResidentsAsync(Self, include, "primaryzone", pageNumber, pageSize, searchTerm, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GetUserActions
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="include">Querystring parameter - Include navigation properties</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetUserSiteActionOptionsResponse> GetUserSiteActionsAsync(string userId, string include, System.Threading.CancellationToken cancellationToken)
        {
            // Self is given as the site while the user is chosen by the caller.
            return await Client.GetUserSiteActionsAsync(userId, Self, include, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GetMySiteInfo
        /// </summary>
        /// <param name="include">Querystring parameter - Include navigation properties</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetUserMySiteInfoResponse> GetMySiteInfoAsync(string include, System.Threading.CancellationToken cancellationToken)
        {
            return await Client.GetMySiteInfoAsync(include, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the indoor position of a user.
        /// </summary>
        /// <param name="userIdentifier">The userIdentifier to get the indoorposition for</param>
        /// <param name="cancellationToken">Cancellation token for the call.</param>
        public async Task<GetUserIndoorPositionResponse> GetUserIndoorPositionAsync(string userIdentifier, System.Threading.CancellationToken cancellationToken)
        {
            // The caller names the user and Self supplies the second argument.
            return await Client.GetUserIndoorPositionAsync(userIdentifier, Self, cancellationToken).ConfigureAwait(false);
        }
    }
}
