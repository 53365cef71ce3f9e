/*
 * Sends requests to the configured server and turns failures into alert dialogs on the current
 * main page. SendRequest builds the full URL with GenerateURL from KeyStore.ServerPath and adds
 * the stored token as a Bearer header. HTTP and network failures end in an alert and a returned
 * response, so callers decide what to do from its status code.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
    public class NetworkHelper
    {
        HttpClient client;

        public NetworkHelper()
        {
            client = new HttpClient(new HttpClientHandler());
            // HttpClient cancels requests that run longer than 15 seconds, and that cancellation
            // lands in the catch below as an exception.
            client.Timeout = TimeSpan.FromSeconds(15);
        }

        public async Task<HttpResponseMessage> SendRequest(string endpoint, HttpMethod httpMethod, StringContent content = null)
        {
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.ServiceUnavailable);
            var request = new HttpRequestMessage
            {
                RequestUri = new Uri(GenerateURL(endpoint)),
                Method = httpMethod,
                Content = content
            };
            // The token is read from KeyStore on every call, so a new login takes effect on the
            // next request without creating a new helper.
            request.Headers.Add("Authorization", $"Bearer {KeyStore.AuthToken}");
            try
            {
                response = await client.SendAsync(request);

                // Each alert below is awaited, so the method returns only after the user dismisses
                // it.
                if (!response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        if (KeyStore.AuthToken != null)
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resx.AppResources.LoginFail, Resx.AppResources.DorvovoLoginFailUserPassText, null, Resx.AppResources.Okay);
                        }
                    }
                    else if (response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        // Exact, case-sensitive string comparison, so the endpoint must be passed
                        // as exactly "Dorvovo/Message".
                        if (endpoint == "Dorvovo/Message")
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resx.AppResources.ComposeMessage, Resx.AppResources.MessageSaveFail, null, Resx.AppResources.Okay);
                        }
                        else
                        {
                            await App.Current.MainPage.DisplayAlert(Resx.AppResources.Error, response.ReasonPhrase ?? "", Resx.AppResources.Okay);
                        }
                    }
                    else
                    {
                        await App.Current.MainPage.DisplayAlert(Resx.AppResources.Error, response.ReasonPhrase ?? "", Resx.AppResources.Okay);
                    }
                }
            }
            catch (Exception e)
            {
                // The check matches the exact exception message text, so a differently worded or
                // localized message falls through to the generic error alert.
                if (e.Message.ToString() == "No such host is known")
                {
                    await App.Current.MainPage.DisplayAlert(Resx.AppResources.DorvovoServerInvalidMessageHeader, Resx.AppResources.DorvovoServerInvalid, Resx.AppResources.Okay);
                }
                else
                {
                    await App.Current.MainPage.DisplayAlert(Resx.AppResources.Error, e.Message.ToString(), Resx.AppResources.Okay);
                }
            }
            // When SendAsync throws, this is still the initial HttpResponseMessage, which has
            // status ServiceUnavailable and no content.
            return response;
        }

        public static string GenerateURL(string endpoint)
        {
            try
            {
                // Substring takes the last 11 characters, the length of "/clientapi/". A
                // ServerPath already ending in it is used as it is, one ending in any other slash
                // gets "clientapi/" appended, and any other path gets "/clientapi/".
                if (KeyStore.ServerPath.Substring(KeyStore.ServerPath.Length - 11) == "/clientapi/")
                {
                    return "https://" + KeyStore.ServerPath + endpoint;
                }
                else if (KeyStore.ServerPath.EndsWith(@"/"))
                {
                    return "https://" + KeyStore.ServerPath + "clientapi/" + endpoint;
                }
                else
                {
                    return "https://" + KeyStore.ServerPath + "/clientapi/" + endpoint;
                }
            }
            catch (Exception)
            {
                // A ServerPath shorter than 11 characters makes Length - 11 negative, so Substring
                // throws and this branch builds the URL with "/clientapi/" inserted.
                return "https://" + KeyStore.ServerPath + "/clientapi/" + endpoint;
            }
        }
    }
}
