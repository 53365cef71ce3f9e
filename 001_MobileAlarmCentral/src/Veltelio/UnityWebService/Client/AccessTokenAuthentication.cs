using System.Net.Http.Headers;

namespace Veltelio.UnityWebService.Client
{
    /// <summary>
    /// Authorization with an access token as it is: "Bearer {accessToken}".
    /// </summary>
    public class AccessTokenAuthentication : IAuthenticationProvider
    {
        private readonly string _accessToken;

        public AccessTokenAuthentication(string accessToken)
        {
            _accessToken = accessToken;
        }

        public AuthenticationHeaderValue GetAuthenticationHeaderValue()
        {
            return new AuthenticationHeaderValue("Bearer", _accessToken);
        }
    }
}
