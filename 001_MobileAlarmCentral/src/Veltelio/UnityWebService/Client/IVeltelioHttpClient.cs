using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Veltelio.UnityWebService.Client
{
    /// <summary>
    /// The HTTP client that every generated client of one session shares. Its default headers
    /// (authorization, operation id, verification code) go with every request sent through it.
    /// </summary>
    public interface IVeltelioHttpClient : IDisposable
    {
        HttpRequestHeaders DefaultRequestHeaders { get; }

        /// <summary>
        /// Replaces the Authorization default header with the one the provider gives.
        /// </summary>
        void AddAuthentication(IAuthenticationProvider authentication);

        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken);
    }
}
