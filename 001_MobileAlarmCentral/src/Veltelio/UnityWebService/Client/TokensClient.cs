#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for login tokens and the single sign-on login, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class TokensClient : VeltelioClientBase
    {
        public TokensClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// POST v1/tokens
        /// </summary>
        public virtual System.Threading.Tasks.Task<CreateTokenResponse> CreateTokenAsync(CreateTokenRequest body)
        {
            return CreateTokenAsync(body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/tokens
        /// </summary>
        public virtual async System.Threading.Tasks.Task<CreateTokenResponse> CreateTokenAsync(CreateTokenRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/tokens");
            return await SendAsync<CreateTokenResponse>("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/tokens/devicemodule
        /// </summary>
        public virtual System.Threading.Tasks.Task<CreateTokenResponse> CreateDeviceModuleTokenAsync(CreateTokenRequest body)
        {
            return CreateDeviceModuleTokenAsync(body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/tokens/devicemodule
        /// </summary>
        public virtual async System.Threading.Tasks.Task<CreateTokenResponse> CreateDeviceModuleTokenAsync(CreateTokenRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/tokens/devicemodule");
            return await SendAsync<CreateTokenResponse>("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/tokens/oidc/providers?clientType=
        /// </summary>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<GetOidcProviderResponseEntry>> GetOidcProvidersAsync(string clientType)
        {
            return GetOidcProvidersAsync(clientType, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/tokens/oidc/providers?clientType=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<GetOidcProviderResponseEntry>> GetOidcProvidersAsync(string clientType, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/tokens/oidc/providers");
            AppendQueryParameter(urlBuilder_, "clientType", clientType);
            return await SendAsync<System.Collections.Generic.ICollection<GetOidcProviderResponseEntry>>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/tokens/oidc/login
        /// </summary>
        public virtual System.Threading.Tasks.Task<InitiateOidcLoginResponse> InitiateOidcLoginAsync(InitiateOidcLoginRequest body)
        {
            return InitiateOidcLoginAsync(body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/tokens/oidc/login
        /// </summary>
        public virtual async System.Threading.Tasks.Task<InitiateOidcLoginResponse> InitiateOidcLoginAsync(InitiateOidcLoginRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/tokens/oidc/login");
            return await SendAsync<InitiateOidcLoginResponse>("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// POST v1/tokens/oidc/logout
        /// </summary>
        public virtual System.Threading.Tasks.Task<InitiateOidcLogoutResponse> InitiateOidcLogoutAsync(InitiateOidcLogoutRequest body)
        {
            return InitiateOidcLogoutAsync(body, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// POST v1/tokens/oidc/logout
        /// </summary>
        public virtual async System.Threading.Tasks.Task<InitiateOidcLogoutResponse> InitiateOidcLogoutAsync(InitiateOidcLogoutRequest body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/tokens/oidc/logout");
            return await SendAsync<InitiateOidcLogoutResponse>("POST", FinishUrl(urlBuilder_), true, body, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE v1/tokens/{tokenId}
        /// </summary>
        public virtual System.Threading.Tasks.Task DeleteTokenAsync(string tokenId)
        {
            return DeleteTokenAsync(tokenId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// DELETE v1/tokens/{tokenId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task DeleteTokenAsync(string tokenId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/tokens/{tokenId}");
            ReplacePathParameter(urlBuilder_, "tokenId", tokenId);
            await SendAsync("DELETE", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
