#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for SIP sessions, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class SipCallsClient : VeltelioClientBase
    {
        public SipCallsClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// POST v1/sipcalls
        /// </summary>
        public virtual async System.Threading.Tasks.Task<CreateSipSessionRequest> CreateSipSessionAsync(CreateSipSessionRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/sipcalls");
            return await SendAsync<CreateSipSessionRequest>("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
