// Stands in for Xamarin.Essentials' WebAuthenticator: follows the sign-in's redirects from the start URL until one leads to the app's callback URL, and returns what that one carries.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class WebAuthenticator
    {
        /// <summary>
        /// As many redirects as a browser follows before it gives up.
        /// </summary>
        private const int MaxRedirects = 50;

        /// <summary>
        /// Each redirect is requested in turn, with the cookies that earlier answers set, as a
        /// browser would. A page that answers with no redirect would need a person at a browser,
        /// so the sign-in ends there as one the user left.
        /// </summary>
        public static async Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            using (var handler = new HttpClientHandler { AllowAutoRedirect = false })
            using (var client = new HttpClient(handler))
            {
                var next = url;
                for (var redirects = 0; redirects < MaxRedirects; redirects++)
                {
                    using (var response = await client.GetAsync(next).ConfigureAwait(false))
                    {
                        var location = response.Headers.Location;
                        if ((int)response.StatusCode / 100 != 3 || location == null)
                            throw new TaskCanceledException($"The sign-in stopped at {next} ({(int)response.StatusCode}) without a redirect to {callbackUrl}.");
                        next = location.IsAbsoluteUri ? location : new Uri(next, location);
                    }
                    if (string.Equals(next.Scheme, callbackUrl.Scheme, StringComparison.OrdinalIgnoreCase))
                        return new WebAuthenticatorResult(next);
                }
                throw new TaskCanceledException($"The sign-in redirected more than {MaxRedirects} times from {url}.");
            }
        }
    }
}
