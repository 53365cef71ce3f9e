#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for phone calls, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class CallsClient : VeltelioClientBase
    {
        public CallsClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// POST v1/calls
        /// </summary>
        public virtual async System.Threading.Tasks.Task<CreateCallResponse> CreateCallAsync(CreateCallRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/calls");
            return await SendAsync<CreateCallResponse>("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE v1/calls/{callId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task DeleteCallAsync(System.Guid callId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/calls/{callId}");
            ReplacePathParameter(urlBuilder_, "callId", callId);
            await SendAsync("DELETE", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
