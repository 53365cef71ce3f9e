#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for the server itself: version, traffic server and documentation, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class ServerClient : VeltelioClientBase
    {
        public ServerClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// GET v1/server/version
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetServerVersionResponse> GetServerVersionAsync(System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/server/version");
            return await SendAsync<GetServerVersionResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/server/trafficserver
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetTrafficServerResponse> GetTrafficServerAsync(System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/server/trafficserver");
            return await SendAsync<GetTrafficServerResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/server/documentation/{what}?language=
        /// </summary>
        public virtual System.Threading.Tasks.Task<string> DocumentationAsync(string what, string language)
        {
            return DocumentationAsync(what, language, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/server/documentation/{what}?language=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<string> DocumentationAsync(string what, string language, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/server/documentation/{what}");
            ReplacePathParameter(urlBuilder_, "what", what);
            AppendQueryParameter(urlBuilder_, "language", language);
            return await SendAsync<string>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
