#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for zones: residents, call options, details, invitations and presence, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class ZonesClient : VeltelioClientBase
    {
        public ZonesClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// GET v1/zones/{zoneId}/image
        /// </summary>
        public virtual async System.Threading.Tasks.Task<FileResponse> GetZoneImageAsync(System.Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/image");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            return await SendForFileAsync("GET", FinishUrl(urlBuilder_), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/zones/{zoneId}/displayinformation
        /// </summary>
        public virtual async System.Threading.Tasks.Task<string> GetZoneDisplayInformationAsync(System.Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/displayinformation");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            return await SendAsync<string>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/zones/{zoneId}/residents
        /// </summary>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<GetZoneResidentItem>> GetResidentsAsync(System.Guid zoneId)
        {
            return GetResidentsAsync(zoneId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/zones/{zoneId}/residents
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<GetZoneResidentItem>> GetResidentsAsync(System.Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/residents");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            return await SendAsync<System.Collections.Generic.ICollection<GetZoneResidentItem>>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/zones/{zoneId}/calloptions?includeSubZones=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CallOption>> GetCallOptionsAsync(System.Guid zoneId, bool? includeSubZones, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/calloptions");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            AppendQueryParameter(urlBuilder_, "includeSubZones", includeSubZones);
            return await SendAsync<System.Collections.Generic.ICollection<CallOption>>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/zones/{zoneId}?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetZoneDetailsResponse> GetZoneDetailsAsync(System.Guid zoneId, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetZoneDetailsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/zones/{zoneId}/state
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateZoneStateAsync(System.Guid zoneId, UpdateZoneStateRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/state");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE v1/zones/{zoneId}/residents/{userId}
        /// </summary>
        public virtual System.Threading.Tasks.Task DeleteResidentAsync(System.Guid zoneId, System.Guid userId)
        {
            return DeleteResidentAsync(zoneId, userId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// DELETE v1/zones/{zoneId}/residents/{userId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task DeleteResidentAsync(System.Guid zoneId, System.Guid userId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/residents/{userId}");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            ReplacePathParameter(urlBuilder_, "userId", userId);
            await SendAsync("DELETE", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/zones/{zoneId}/invitations
        /// </summary>
        public virtual System.Threading.Tasks.Task CreateUserInvitationAsync(System.Guid zoneId, CreateResidenceInvitationRequest body)
        {
            return CreateUserInvitationAsync(zoneId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/zones/{zoneId}/invitations
        /// </summary>
        public virtual async System.Threading.Tasks.Task CreateUserInvitationAsync(System.Guid zoneId, CreateResidenceInvitationRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/invitations");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/zones/{zoneId}/invitations
        /// </summary>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<GetResidenceInvitationItem>> GetUserInvitationsAsync(System.Guid zoneId)
        {
            return GetUserInvitationsAsync(zoneId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/zones/{zoneId}/invitations
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<GetResidenceInvitationItem>> GetUserInvitationsAsync(System.Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/invitations");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            return await SendAsync<System.Collections.Generic.ICollection<GetResidenceInvitationItem>>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE v1/zones/{zoneId}/invitations/{invitationId}
        /// </summary>
        public virtual System.Threading.Tasks.Task DeleteUserInvitationAsync(System.Guid zoneId, long invitationId)
        {
            return DeleteUserInvitationAsync(zoneId, invitationId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// DELETE v1/zones/{zoneId}/invitations/{invitationId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task DeleteUserInvitationAsync(System.Guid zoneId, long invitationId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/invitations/{invitationId}");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            ReplacePathParameter(urlBuilder_, "invitationId", invitationId);
            await SendAsync("DELETE", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/zones/{zoneId}/residents/eventnotifications
        /// </summary>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ZoneResidentEventNotificationItem>> GetResidentsEventNotificationsAsync(System.Guid zoneId)
        {
            return GetResidentsEventNotificationsAsync(zoneId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/zones/{zoneId}/residents/eventnotifications
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ZoneResidentEventNotificationItem>> GetResidentsEventNotificationsAsync(System.Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/residents/eventnotifications");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            return await SendAsync<System.Collections.Generic.ICollection<ZoneResidentEventNotificationItem>>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/zones/{zoneId}/residents/eventnotifications?role=
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdateResidentsEventNotificationAsync(System.Guid zoneId, UserResidenceRole role, UpdateZoneResidentEventNotificationRequest body)
        {
            return UpdateResidentsEventNotificationAsync(zoneId, role, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/zones/{zoneId}/residents/eventnotifications?role=
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateResidentsEventNotificationAsync(System.Guid zoneId, UserResidenceRole role, UpdateZoneResidentEventNotificationRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/zones/{zoneId}/residents/eventnotifications");
            ReplacePathParameter(urlBuilder_, "zoneId", zoneId);
            AppendQueryParameter(urlBuilder_, "role", role);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
