/*
 * Subscribes this client to push notifications by sending a PUT with the handle over HTTPS to the
 * clients/self/pushnotification path on Hostname, authenticated from Id and Secret, which must be
 * set before the call.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Veltelio;

namespace MobileAlarmCentral
{
    public class AppPushNotification
    {
        public string Hostname { get; set; }
        public Guid Id { get; set; }
        public string Secret { get; set; }

        public async Task SubscribeToPushNotificationsAsync(string handle, HttpClient httpClient = null)
        {
            var disposeHttpClient = false;
            // A client created here is disposed in the finally block. A client passed in stays
            // open, but it keeps the Token Authorization header set below for later requests.
            if (httpClient == null)
            {
                httpClient = new HttpClient();
                disposeHttpClient = true;
            }

            try
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Token", Convert.ToBase64String(Encoding.UTF8.GetBytes($"{this.Id}:{this.Secret}")));
                // The body is the JSON array [{"op":0,"path":handle}], and a non-success reply is
                // thrown as an HttpResponseException carrying the response.
                using (var jsonContent = new StringContent(JsonConvert.SerializeObject(new[] { new { op = 0, path = handle } }), Encoding.UTF8, "application/json"))
                {
                    var response = await httpClient.PutAsync($"https://{this.Hostname}/api/v1/clients/self/pushnotification", jsonContent).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new HttpResponseException(response);
                    }
                }
            }
            finally
            {
                if (disposeHttpClient)
                {
                    httpClient.Dispose();
                }
            }
        }
    }
}
