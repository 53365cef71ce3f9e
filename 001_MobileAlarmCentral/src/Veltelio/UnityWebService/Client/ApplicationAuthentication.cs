/*
 * On each call, turns the key given at construction into a header value by encoding its UTF-8
 * bytes as Base64 rather than sending the text itself.
 */
using System;
using System.Net.Http.Headers;
using System.Text;

namespace Veltelio.UnityWebService.Client
{
    /// <summary>
    /// Authorization for calls made without a user: "application base64(key)".
    /// </summary>
    public class ApplicationAuthentication : IAuthenticationProvider
    {
        private readonly string _applicationKey;

        public ApplicationAuthentication(string applicationKey)
        {
            // Kept as given; a null key makes Encoding.UTF8.GetBytes throw when a header is built.
            _applicationKey = applicationKey;
        }

        public AuthenticationHeaderValue GetAuthenticationHeaderValue()
        {
            return new AuthenticationHeaderValue("application", Convert.ToBase64String(Encoding.UTF8.GetBytes(_applicationKey)));
        }
    }
}
