/*
 * Runs a browser sign-in with WebAuthenticator, which returns to Consts.CallbackUrl, and takes the
 * access token and the state from the callback's properties.
 */
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;

namespace MobileAlarmCentral
{
    public class OpenIdAuthenticationManager
    {
        public async Task<string> AuthenticateAsync(string startAuthorizeUrl, string desiredState)
        {
            var webAuthenticatorResult = await WebAuthenticator.AuthenticateAsync(
                new System.Uri(startAuthorizeUrl),
                new System.Uri(Consts.CallbackUrl));
            string userInfoToken = null;
            string state = null;
            if (webAuthenticatorResult != null && webAuthenticatorResult.Properties != null)
            {
                if (webAuthenticatorResult.Properties.ContainsKey("access_token"))
                {
                    // The token arrives as URL-encoded Base64; it is decoded to bytes and read as
                    // UTF-8 text. Invalid Base64 throws, and nothing in this method catches it.
                    var decodedBytes = System.Convert.FromBase64String(HttpUtility.UrlDecode(webAuthenticatorResult.Properties["access_token"]));
                    var decodedString = Encoding.UTF8.GetString(decodedBytes);
                    userInfoToken = decodedString;
                }

                if (webAuthenticatorResult.Properties.ContainsKey("state"))
                {
                    state = HttpUtility.UrlDecode(webAuthenticatorResult.Properties["state"]);
                    // A trailing # is stripped, so a returned state of abc# matches a desired
                    // state of abc.
                    if (state.EndsWith("#"))
                    {
                        state = state.Remove(state.Length - 1);
                    }
                }
            }

            // The token is returned only when the state matches and the token is non-empty;
            // otherwise the result is null.
            if (desiredState == state && !string.IsNullOrEmpty(userInfoToken))
                return await Task.FromResult(userInfoToken);
            else
                return await Task.FromResult(default(string));
        }

        /// <summary>
        /// Opens the given URL through the same flow and discards whatever comes back.
        /// </summary>
        public async Task LogoutAsync(string startAuthorizeUrl, string desiredState)
        {
            var webAuthenticatorResult = await WebAuthenticator.AuthenticateAsync(
                new System.Uri(startAuthorizeUrl),
                new System.Uri(Consts.CallbackUrl));
        }
    }
}
