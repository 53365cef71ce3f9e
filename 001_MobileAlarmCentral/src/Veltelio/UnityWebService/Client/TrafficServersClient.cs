#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for the traffic servers the app connects to, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class TrafficServersClient : VeltelioClientBase
    {
        public TrafficServersClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// GET v1/trafficservers?allTenants=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetTrafficServerListResponse> GetTrafficServerListAsync(bool? allTenants, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/trafficservers");
            AppendQueryParameter(urlBuilder_, "allTenants", allTenants);
            return await SendAsync<GetTrafficServerListResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
