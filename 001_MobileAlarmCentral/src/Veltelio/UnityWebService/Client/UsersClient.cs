#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for users, their residents, availability and the site lists of employees and residents, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class UsersClient : VeltelioClientBase
    {
        public UsersClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// GET v1/users/{userId}?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetUserDetailsResponse> GetUserDetailsAsync(string userId, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetUserDetailsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/users/{userId}/sites/{siteId}?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetUserSiteInfoResponse> GetUserSiteInfoAsync(string userId, string siteId, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/sites/{siteId}");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetUserSiteInfoResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/users/{userId}/residents/{residentId}/notificationrule
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetRelativeNotificationRuleResponse> GetResidentRelativeNotificationRuleAsync(string userId, System.Guid residentId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/residents/{residentId}/notificationrule");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            ReplacePathParameter(urlBuilder_, "residentId", residentId);
            return await SendAsync<GetRelativeNotificationRuleResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/users/{userId}/residents/{residentId}/notificationrule
        /// </summary>
        public virtual async System.Threading.Tasks.Task SetResidentRelativeNotificationRuleAsync(string userId, System.Guid residentId, RelativeRule body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/residents/{residentId}/notificationrule");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            ReplacePathParameter(urlBuilder_, "residentId", residentId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/users/{userId}/availability
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetUserAvailabilityResponse> GetUserAvailabilityAsync(string userId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/availability");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            return await SendAsync<GetUserAvailabilityResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/users/{userId}/availability
        /// </summary>
        public virtual async System.Threading.Tasks.Task SetUserAvailabilityAsync(string userId, AvailabilitySettings body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/availability");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/users/{userId}/residents/{residentId}/relatives?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ResidentRelativeEntry>> GetResidentRelativesAsync(string userId, System.Guid residentId, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/residents/{residentId}/relatives");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            ReplacePathParameter(urlBuilder_, "residentId", residentId);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<System.Collections.Generic.ICollection<ResidentRelativeEntry>>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/users/{userId}/residents/{residentId}/calloptions
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CallOption>> GetResidentCallOptionsAsync(string userId, System.Guid residentId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/residents/{residentId}/calloptions");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            ReplacePathParameter(urlBuilder_, "residentId", residentId);
            return await SendAsync<System.Collections.Generic.ICollection<CallOption>>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/sites/{siteId}/employees?include=&amp;pageNumber=&amp;pageSize=&amp;search=&amp;filterLoggedIntoClientTypes=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetSiteEmployeesResponse> GetSiteEmployeesAsync(string siteId, string include, int? pageNumber, int? pageSize, string search, System.Collections.Generic.IEnumerable<ClientType> filterLoggedIntoClientTypes, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/sites/{siteId}/employees");
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            AppendQueryParameter(urlBuilder_, "include", include);
            AppendQueryParameter(urlBuilder_, "pageNumber", pageNumber);
            AppendQueryParameter(urlBuilder_, "pageSize", pageSize);
            AppendQueryParameter(urlBuilder_, "search", search);
            AppendQueryParameters(urlBuilder_, "filterLoggedIntoClientTypes", filterLoggedIntoClientTypes);
            return await SendAsync<GetSiteEmployeesResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/sites/{siteId}/residents?include=&amp;expand=&amp;pageNumber=&amp;pageSize=&amp;search=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetSiteResidentsResponse> GetSiteResidentsAsync(string siteId, string include, string expand, int? pageNumber, int? pageSize, string search, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/sites/{siteId}/residents");
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            AppendQueryParameter(urlBuilder_, "include", include);
            AppendQueryParameter(urlBuilder_, "expand", expand);
            AppendQueryParameter(urlBuilder_, "pageNumber", pageNumber);
            AppendQueryParameter(urlBuilder_, "pageSize", pageSize);
            AppendQueryParameter(urlBuilder_, "search", search);
            return await SendAsync<GetSiteResidentsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/users/{userId}/sites/{siteId}/actions?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetUserSiteActionOptionsResponse> GetUserSiteActionsAsync(string userId, string siteId, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/sites/{siteId}/actions");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetUserSiteActionOptionsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/users/self/mysite?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetUserMySiteInfoResponse> GetMySiteInfoAsync(string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/self/mysite");
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetUserMySiteInfoResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/users/{userId}/sites/{siteId}/indoorposition
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetUserIndoorPositionResponse> GetUserIndoorPositionAsync(string userId, string siteId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/sites/{siteId}/indoorposition");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            return await SendAsync<GetUserIndoorPositionResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/users/{userId}/address
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdateAddressAsync(string userId, UpdateAddressRequest body)
        {
            return UpdateAddressAsync(userId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/users/{userId}/address
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateAddressAsync(string userId, UpdateAddressRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/address");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/users/{userId}/phonenumber
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdatePhoneNumberAsync(string userId, string phoneNumber)
        {
            return UpdatePhoneNumberAsync(userId, phoneNumber, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/users/{userId}/phonenumber
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdatePhoneNumberAsync(string userId, string phoneNumber, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/phonenumber");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, phoneNumber, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/users/{userId}/name
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdateNameAsync(string userId, string name)
        {
            return UpdateNameAsync(userId, name, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/users/{userId}/name
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateNameAsync(string userId, string name, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/name");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, name, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/users/{userId}/email
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdateEmailAsync(string userId, string email)
        {
            return UpdateEmailAsync(userId, email, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/users/{userId}/email
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateEmailAsync(string userId, string email, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/email");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, email, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/users/{userId}/password
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdatePasswordAsync(string userId, UpdateUserPasswordRequest body)
        {
            return UpdatePasswordAsync(userId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/users/{userId}/password
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdatePasswordAsync(string userId, UpdateUserPasswordRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/users/{userId}/password");
            ReplacePathParameter(urlBuilder_, "userId", userId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
