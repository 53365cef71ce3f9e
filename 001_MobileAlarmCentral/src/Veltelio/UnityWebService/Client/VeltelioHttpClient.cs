using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Veltelio.UnityWebService.Client
{
    /// <summary>
    /// IVeltelioHttpClient over one HttpClient. With isCheckSslCert the server certificate is
    /// judged by the process-wide callback that ServicePointConfiguration installs, when one is
    /// set; otherwise the platform's own validation applies.
    /// </summary>
    public class VeltelioHttpClient : IVeltelioHttpClient
    {
        private readonly HttpClient _httpClient;
        private readonly bool _disposeHttpClient;

        public VeltelioHttpClient(bool isCheckSslCert)
            : this(isCheckSslCert, null, null, null)
        {
        }

        /// <summary>
        /// A given HttpClient is used as it is and stays the caller's to dispose; otherwise one is
        /// made on the given handler, or on a handler that follows isCheckSslCert.
        /// </summary>
        public VeltelioHttpClient(bool isCheckSslCert, IAuthenticationProvider authentication, HttpMessageHandler handler, HttpClient httpClient)
        {
            if (httpClient != null)
            {
                _httpClient = httpClient;
            }
            else
            {
                _httpClient = new HttpClient(handler ?? CreateHandler(isCheckSslCert));
                _disposeHttpClient = true;
            }

            if (authentication != null)
                AddAuthentication(authentication);
        }

        public HttpRequestHeaders DefaultRequestHeaders => _httpClient.DefaultRequestHeaders;

        public void AddAuthentication(IAuthenticationProvider authentication)
        {
            _httpClient.DefaultRequestHeaders.Authorization = authentication?.GetAuthenticationHeaderValue();
        }

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken)
        {
            return _httpClient.SendAsync(request, completionOption, cancellationToken);
        }

        public void Dispose()
        {
            if (_disposeHttpClient)
                _httpClient.Dispose();
        }

        private static HttpMessageHandler CreateHandler(bool isCheckSslCert)
        {
            var handler = new HttpClientHandler();
            if (isCheckSslCert)
            {
                handler.ServerCertificateCustomValidationCallback = (request, certificate, chain, sslPolicyErrors) =>
                {
                    var callback = ServicePointManager.ServerCertificateValidationCallback;
                    return callback != null
                        ? callback(request, certificate, chain, sslPolicyErrors)
                        : sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                };
            }
            return handler;
        }
    }
}
