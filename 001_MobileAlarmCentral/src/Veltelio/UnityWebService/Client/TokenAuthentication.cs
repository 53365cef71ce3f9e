/*
 * Supplies an HTTP Authorization header with the "Token" scheme, whose value is the base64 of the
 * UTF-8 text "tokenId:secret", rebuilt on every call from the two values fixed at construction.
 */
using System;
using System.Net.Http.Headers;
using System.Text;

namespace Veltelio.UnityWebService.Client
{
    /// <summary>
    /// Authorization with a login token: "Token base64(id:secret)".
    /// </summary>
    public class TokenAuthentication : IAuthenticationProvider
    {
        private readonly Guid _tokenId;
        private readonly string _tokenSecret;

        public TokenAuthentication(Guid tokenId, string tokenSecret)
        {
            _tokenId = tokenId;
            _tokenSecret = tokenSecret;
        }

        public AuthenticationHeaderValue GetAuthenticationHeaderValue()
        {
            // The Guid joins in its default hyphenated form, and a null secret joins as empty
            // text, so only "id:" is encoded.
            return new AuthenticationHeaderValue("Token", Convert.ToBase64String(Encoding.UTF8.GetBytes(_tokenId + ":" + _tokenSecret)));
        }
    }
}
