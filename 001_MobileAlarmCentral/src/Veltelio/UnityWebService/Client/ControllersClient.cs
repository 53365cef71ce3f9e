#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for controllers, as far as WebClient uses them, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class ControllersClient : VeltelioClientBase
    {
        public ControllersClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// GET v1/controllers/{controllerId}
        /// </summary>
        public virtual System.Threading.Tasks.Task<GetControllerDetailsResponse> GetControllerDetailsAsync(string controllerId)
        {
            return GetControllerDetailsAsync(controllerId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/controllers/{controllerId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetControllerDetailsResponse> GetControllerDetailsAsync(string controllerId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/controllers/{controllerId}");
            ReplacePathParameter(urlBuilder_, "controllerId", controllerId);
            return await SendAsync<GetControllerDetailsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/controllers/{controllerId}/firmware/{component}?include=
        /// </summary>
        public virtual System.Threading.Tasks.Task<GetControllerFirmwareResponse> GetFirmwareAsync(string controllerId, string component, string include)
        {
            return GetFirmwareAsync(controllerId, component, include, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/controllers/{controllerId}/firmware/{component}?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetControllerFirmwareResponse> GetFirmwareAsync(string controllerId, string component, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/controllers/{controllerId}/firmware/{component}");
            ReplacePathParameter(urlBuilder_, "controllerId", controllerId);
            ReplacePathParameter(urlBuilder_, "component", component);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetControllerFirmwareResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// PUT v1/controllers/{controllerId}/firmware/{component}?version=
        /// </summary>
        public virtual System.Threading.Tasks.Task UpdateFirmwareAsync(string controllerId, string component, string version)
        {
            return UpdateFirmwareAsync(controllerId, component, version, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// PUT v1/controllers/{controllerId}/firmware/{component}?version=
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateFirmwareAsync(string controllerId, string component, string version, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/controllers/{controllerId}/firmware/{component}");
            ReplacePathParameter(urlBuilder_, "controllerId", controllerId);
            ReplacePathParameter(urlBuilder_, "component", component);
            AppendQueryParameter(urlBuilder_, "version", version);
            await SendAsync("PUT", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
