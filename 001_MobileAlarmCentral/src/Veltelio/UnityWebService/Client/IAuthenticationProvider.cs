/*
 * Contract that supplies the HTTP authentication header value.
 */
using System.Net.Http.Headers;

namespace Veltelio.UnityWebService.Client
{
    public interface IAuthenticationProvider
    {
        AuthenticationHeaderValue GetAuthenticationHeaderValue();
    }
}
