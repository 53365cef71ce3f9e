#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for projects, as far as WebClient uses them, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class ProjectsClient : VeltelioClientBase
    {
        public ProjectsClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// GET v1/projects/{projectId}/users
        /// </summary>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ProjectUserAccessItem>> GetUsersProjectRolesAsync(System.Guid projectId)
        {
            return GetUsersProjectRolesAsync(projectId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/projects/{projectId}/users
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ProjectUserAccessItem>> GetUsersProjectRolesAsync(System.Guid projectId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/projects/{projectId}/users");
            ReplacePathParameter(urlBuilder_, "projectId", projectId);
            return await SendAsync<System.Collections.Generic.ICollection<ProjectUserAccessItem>>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/projects/{projectId}/users/{userId}/roles
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdateUserProjectRolesAsync(System.Guid projectId, System.Guid userId, UpdateUserProjectRolesRequest body)
        {
            return UpdateUserProjectRolesAsync(projectId, userId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/projects/{projectId}/users/{userId}/roles
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateUserProjectRolesAsync(System.Guid projectId, System.Guid userId, UpdateUserProjectRolesRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/projects/{projectId}/users/{userId}/roles");
            ReplacePathParameter(urlBuilder_, "projectId", projectId);
            ReplacePathParameter(urlBuilder_, "userId", userId);
            await SendAsync("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/projects/{projectId}/invitations
        /// </summary>
        public virtual System.Threading.Tasks.Task CreateUserInvitationAsync(System.Guid projectId, CreateProjectInvitationRequest body)
        {
            return CreateUserInvitationAsync(projectId, body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/projects/{projectId}/invitations
        /// </summary>
        public virtual async System.Threading.Tasks.Task CreateUserInvitationAsync(System.Guid projectId, CreateProjectInvitationRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/projects/{projectId}/invitations");
            ReplacePathParameter(urlBuilder_, "projectId", projectId);
            await SendAsync("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE v1/projects/{projectId}/invitations/{invitationId}
        /// </summary>
        public virtual System.Threading.Tasks.Task DeleteUserInvitationAsync(System.Guid projectId, long invitationId)
        {
            return DeleteUserInvitationAsync(projectId, invitationId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// DELETE v1/projects/{projectId}/invitations/{invitationId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task DeleteUserInvitationAsync(System.Guid projectId, long invitationId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/projects/{projectId}/invitations/{invitationId}");
            ReplacePathParameter(urlBuilder_, "projectId", projectId);
            ReplacePathParameter(urlBuilder_, "invitationId", invitationId);
            await SendAsync("DELETE", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/projects/{projectId}/setup?buildProject=
        /// </summary>
        public virtual System.Threading.Tasks.Task<UpdateProjectResultDto> UpdateProjectSetupAsync(System.Guid projectId, ProjectModelDto body, bool? buildProject)
        {
            return UpdateProjectSetupAsync(projectId, body, buildProject, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/projects/{projectId}/setup?buildProject=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<UpdateProjectResultDto> UpdateProjectSetupAsync(System.Guid projectId, ProjectModelDto body, bool? buildProject, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/projects/{projectId}/setup");
            ReplacePathParameter(urlBuilder_, "projectId", projectId);
            AppendQueryParameter(urlBuilder_, "buildProject", buildProject);
            return await SendAsync<UpdateProjectResultDto>("PUT", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/projects/{projectId}/build?rebuild=
        /// </summary>
        public virtual System.Threading.Tasks.Task BuildProjectAsync(System.Guid projectId, bool? rebuild)
        {
            return BuildProjectAsync(projectId, rebuild, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/projects/{projectId}/build?rebuild=
        /// </summary>
        public virtual async System.Threading.Tasks.Task BuildProjectAsync(System.Guid projectId, bool? rebuild, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/projects/{projectId}/build");
            ReplacePathParameter(urlBuilder_, "projectId", projectId);
            AppendQueryParameter(urlBuilder_, "rebuild", rebuild);
            await SendAsync("POST", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/projects/{projectId}/subscriptions/trial
        /// </summary>
        public virtual System.Threading.Tasks.Task StartTrialSubscriptionAsync(System.Guid projectId)
        {
            return StartTrialSubscriptionAsync(projectId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/projects/{projectId}/subscriptions/trial
        /// </summary>
        public virtual async System.Threading.Tasks.Task StartTrialSubscriptionAsync(System.Guid projectId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/projects/{projectId}/subscriptions/trial");
            ReplacePathParameter(urlBuilder_, "projectId", projectId);
            await SendAsync("POST", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/projects/{projectId}/subscriptions/options
        /// </summary>
        public virtual System.Threading.Tasks.Task<GetSubscriptionOptionsResponse> GetSubscriptionOptionsAsync(System.Guid projectId)
        {
            return GetSubscriptionOptionsAsync(projectId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/projects/{projectId}/subscriptions/options
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetSubscriptionOptionsResponse> GetSubscriptionOptionsAsync(System.Guid projectId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/projects/{projectId}/subscriptions/options");
            ReplacePathParameter(urlBuilder_, "projectId", projectId);
            return await SendAsync<GetSubscriptionOptionsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/projects/{projectId}/subscriptions/{productId}
        /// </summary>
        public virtual System.Threading.Tasks.Task AddSubscriptionAsync(System.Guid projectId, string productId)
        {
            return AddSubscriptionAsync(projectId, productId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/projects/{projectId}/subscriptions/{productId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task AddSubscriptionAsync(System.Guid projectId, string productId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/projects/{projectId}/subscriptions/{productId}");
            ReplacePathParameter(urlBuilder_, "projectId", projectId);
            ReplacePathParameter(urlBuilder_, "productId", productId);
            await SendAsync("POST", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
