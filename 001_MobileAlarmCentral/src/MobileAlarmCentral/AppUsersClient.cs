using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Veltelio.UnityWebService.Client.Utils;
using Veltelio.UnityWebService.VeltelioPocketClient;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A wrapper to for the applications users api
    /// </summary>
    public class AppUsersClient : AppBaseClient
    {
        IWebClientCallback _webClient;

        /// <summary>
        /// Built on first use from the base class's base address and http client, then kept for the
        /// life of this wrapper, so a later change of base address is not seen here.
        /// </summary>
        private UsersClient _client;
        private UsersClient Client
        {
            get
            {
                // Not locked: two threads reaching this at once may each build a client, and the
                // last one assigned is kept.
                if (_client == null)
                {
                    _client = new UsersClient(_apiBaseUrl, _httpClient);
                }
                return _client;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="httpClient">The veltelio http client interface</param>
        /// <param name="apiBaseUrl">The api base url string</param>
        public AppUsersClient(IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient) : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        /// <summary>
        /// Gets the user details dictonary object
        /// </summary>
        /// <returns></returns>
        public async Task<Dictionary<string, string>> GetUserDetailsAsync()
        {
            // The result is always a dictionary, empty when the service returns null, so callers
            // can look up keys without a null check.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Always asks for the caller's own details with "address" included so the billing
            // address fields below can be filled; this await does not use ConfigureAwait(false),
            // unlike the other calls in this class.
            GetUserDetailsResponse client = await Client.GetUserDetailsAsync(Self, "address", CancellationToken.None);
            if (client != null)
            {
                //Append Data
                dict.Add("UserIdKey", client.UserId.ToString());
                // Null-conditional calls store null as the value when a field or the billing
                // address is missing, rather than throwing.
                dict.Add("NameKey", client.Name?.ToString());
                dict.Add("UserNameKey", client.Username?.ToString());
                dict.Add("EmailAddressKey", client.EmailAddress?.ToString());
                dict.Add("LanguageCodeKey", client.LanguageCode?.ToString());
                dict.Add("PhoneNumberKey", client.PhoneNumber?.ToString());
                dict.Add("AddressLine1Key", client.BillingAddress?.AddressLine1?.ToString());
                dict.Add("AddressLine2Key", client.BillingAddress?.AddressLine2?.ToString());
                dict.Add("PostalCodeKey", client.BillingAddress?.PostalCode?.ToString());
                dict.Add("PostalAreaKey", client.BillingAddress?.PostalArea?.ToString());
                dict.Add("CountryKey", client.BillingAddress?.Country?.ToString());
            }
            return dict;
        }

        /// <summary>
        /// Gets the user details client response object
        /// </summary>
        /// <param name="include">The extra data included in the object</param>
        /// <param name="cancellationToken">The default cancelation token, used when leaving the page</param>
        /// <param name="userId">The optional user id</param>
        /// <returns></returns>
        public async Task<GetUserDetailsResponse> GetUserDetailsAsync(string include, CancellationToken cancellationToken, string userId = null)
        {
            // A null userId falls back to Self; an empty string is passed on as it stands.
            return await Client.GetUserDetailsAsync(userId ?? Self, include, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the user site information
        /// </summary>
        /// <param name="cancellationToken">The app cancellation token</param>
        /// <returns></returns>
        public async Task<GetUserSiteInfoResponse> GetUserSiteInfoAsync(CancellationToken cancellationToken)
        {
            // Self is passed as both the user and site arguments, with zones and access included.
            return await Client.GetUserSiteInfoAsync(Self, Self, "zones, access", cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the user notification rule with the resident ID
        /// </summary>
        /// <param name="residentId">The residents GUID Id</param>
        /// <param name="relativeUserId">The relatives user Id (can be empty string)</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<GetRelativeNotificationRuleResponse> GetResidentRelativeNotificationRuleAsync(System.Guid residentId, string relativeUserId, CancellationToken cancellationToken)
        {
            // Note the argument order: the service call takes the relative's user id first and the
            // resident id second, the reverse of this method's parameters.
            return await Client.GetResidentRelativeNotificationRuleAsync(relativeUserId, residentId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the relative availabilities
        /// </summary>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<List<GetUserAvailabilityResponse>> GetRelativesAvailabilityAsync(ICollection<ResidentRelativeEntry> relatives , CancellationToken cancellationToken)
        {
            List<GetUserAvailabilityResponse> availabilities = new List<GetUserAvailabilityResponse>();

            // One request per relative, awaited in turn, so total time grows with the list length;
            // a null collection throws here.
            foreach (ResidentRelativeEntry entry in relatives)
            {
                GetUserAvailabilityResponse tempAvailability = await Client.GetUserAvailabilityAsync(entry.UserId.ToString(), cancellationToken).ConfigureAwait(false);

                // Relatives the service returns no availability for are dropped, so the result can
                // be shorter than the input and indexes do not line up with it.
                if(tempAvailability != null)
                    availabilities.Add(tempAvailability);
            }

            return availabilities;
        }

        public async Task SetResidentRelativeNotificationRuleAsync(string relativeUserId, Guid residentId, RelativeRule relativeRule, CancellationToken cancellationToken)
        {
            await Client.SetResidentRelativeNotificationRuleAsync(relativeUserId, residentId, relativeRule, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the user availability
        /// </summary>
        /// <param name="cancellationToken">The caqncellation token</param>
        /// <returns></returns>
        public async Task<GetUserAvailabilityResponse> GetUserAvailabilityAsync(CancellationToken cancellationToken)
        {
            return await Client.GetUserAvailabilityAsync(Self, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets the user availability
        /// </summary>
        /// <param name="enabled">The availability</param>
        /// <param name="awayUntilUtc">The away until date</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<AvailabilitySettings> SetUserAvailabilityAsync(Availability enabled, DateTime? awayUntilUtc, CancellationToken cancellationToken)
        {
            // The period always starts at midnight of the device's local date, converted to UTC; a
            // null awayUntilUtc leaves the end open.
            AvailabilitySettings availability = new AvailabilitySettings
            {
                Availability = enabled,
                FromUtc = DateTime.Today.ToUniversalTime(),
                ToUtc = awayUntilUtc,
            };

            await Client.SetUserAvailabilityAsync(Self, availability, cancellationToken).ConfigureAwait(false);
            // Returns the settings as sent, not as stored by the service.
            return availability;
        }

        /// <summary>
        /// Gets the entire relative list ignoring the care model. IE if the user is a staff type
        /// they can still however, the list of residential contacts.
        /// </summary>
        /// <param name="residentUserId">The resident Id</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<ICollection<ResidentRelativeEntry>> GetRelativeResidentRelativesAsync(System.Guid residentUserId, CancellationToken cancellationToken)
        {
            // Always includes availability and notification rule data for each relative.
            return  await Client.GetResidentRelativesAsync(Self, residentUserId, "availability,notificationrule", cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the resident call options
        /// </summary>
        /// <param name="residentUserId">The resident user ID which is the resident GUID</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<ICollection<CallOption>> GetResidentCallOptionsAsync(System.Guid residentUserId, CancellationToken cancellationToken)
        {
            return await Client.GetResidentCallOptionsAsync(Self, residentUserId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the site employees
        /// </summary>
        /// <param name="include">Extra data to include in response</param>
        /// <param name="pageNumber">For pagination</param>
        /// <param name="pageSize">For pagination</param>
        /// <param name="filterLoggedIntoClientTypes">Filter to include logged into client types</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<GetSiteEmployeesResponse> GetSiteEmployeesAsync(string include, int? pageNumber, int? pageSize, IEnumerable<ClientType> filterLoggedIntoClientTypes, CancellationToken cancellationToken)
        {
            // The search term is always sent as an empty string for employees.
            return await Client.GetSiteEmployeesAsync(Self, include, pageNumber, pageSize, string.Empty, filterLoggedIntoClientTypes, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the site residents
        /// </summary>
        /// <param name="include">Extra data to include in response</param>
        /// <param name="pageNumber">For pagination</param>
        /// <param name="pageSize">For pagination</param>
        /// <param name="searchTerm">The term to search with</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<GetSiteResidentsResponse> GetSiteResidentsAsync(string include, int? pageNumber, int? pageSize, string searchTerm, CancellationToken cancellationToken)
        {
            // "primaryzone" is always sent in the second include slot alongside the caller's
            // include value.
            return await Client.GetSiteResidentsAsync(Self, include, "primaryzone", pageNumber, pageSize, searchTerm, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the user site actions
        /// </summary>
        /// <param name="userId">The GUID user Id</param>
        /// <param name="include">The extra data to include in the response</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<GetUserSiteActionOptionsResponse> GetUserSiteActionsAsync(string userId, string include, CancellationToken cancellationToken)
        {
            // Unlike most methods here, the user id is the caller's, with Self passed in the
            // second slot.
            return await Client.GetUserSiteActionsAsync(userId, Self, include, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the my site info
        /// </summary>
        /// <param name="include">The extra data to include in the response</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<GetUserMySiteInfoResponse> GetMySiteInfoAsync(string include, CancellationToken cancellationToken)
        {
            return await Client.GetMySiteInfoAsync(include, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the user indoor position by using the analytics API
        /// </summary>
        /// <param name="userIdentifier">The user ID</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns></returns>
        public async Task<GetUserIndoorPositionResponse> GetUserIndoorPositionAsync(string userIdentifier, CancellationToken cancellationToken)
        {
            // The given user identifier is looked up in the context of Self.
            return await Client.GetUserIndoorPositionAsync(userIdentifier, Self, cancellationToken).ConfigureAwait(false);
        }
    }
}
