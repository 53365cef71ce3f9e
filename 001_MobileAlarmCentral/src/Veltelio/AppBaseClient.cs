/*
 * Base for the API wrappers, holding the shared IVeltelioHttpClient and the API base URL that
 * derived clients build their generated clients from. AddAuthInfo switches both the base URL and
 * the Authorization header to a token's host. AddOperationId sets the per-request correlation
 * header. Both change default headers on the shared client, so they affect every later request
 * sent through it.
 */
using System;
using System.Net.Http.Headers;
using System.Text;
using Veltelio.UnityWebService.Client;

namespace Veltelio
{
    public class AppBaseClient
    {
        public string BaseUrl { get; set; }

        public const string Self = "self";

        protected IVeltelioHttpClient _httpClient;
        protected string _hostname;
        protected string _apiBaseUrl;

        public AppBaseClient(IVeltelioHttpClient httpClient, string apiBaseUrl)
        {
            _apiBaseUrl = apiBaseUrl;
            _httpClient = httpClient;
        }

        /// <summary>
        /// The base URL becomes the https scheme, then the token's hostname, then "/api". The
        /// credential is the Base64 of "Id:Secret" in UTF-8 under the "Token" scheme.
        /// </summary>
        protected void AddAuthInfo(Token token)
        {
            _hostname = token.Hostname;
            _apiBaseUrl = "https://" + token.Hostname + "/api";
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                "Token",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(token.Id + ":" + token.Secret))
            );
        }

        protected void AddOperationId(string operationId = null)
        {
            // Removing first keeps at most one X-OperationId value, and a null or empty id leaves
            // the header absent.
            _httpClient.DefaultRequestHeaders.Remove("X-OperationId");
            if (!string.IsNullOrEmpty(operationId))
            {
                _httpClient.DefaultRequestHeaders.Add("X-OperationId", operationId);
            }
        }
    }
}
