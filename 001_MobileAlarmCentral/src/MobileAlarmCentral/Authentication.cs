/*
 * Signs a user in by posting a JSON body with UserName and Password to the Members/authentication
 * endpoint through NetworkHelper. The reply is mapped onto a new Authentication object holding a
 * token and a full name.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    public class Authentication
    {
        public String token { get; set; }
        public String userFullName { get; set; }

        /// <summary>
        /// The result is a new object, and the instance this is called on keeps its own token and
        /// userFullName unchanged.
        /// </summary>
        public async Task<Authentication> AuthenticateUser(String username, String userpassword)
        {
            var authentication = new
            {
                UserName = username,
                Password = userpassword
            };
            var content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(authentication),
                Encoding.UTF8, "application/json"); //setup an object with the username and password
            var networkHelper = new NetworkHelper(); //create a network instance
            Authentication auth = new Authentication();
            try
            {
                var userinfo = await networkHelper.SendRequest("Members/authentication", System.Net.Http.HttpMethod.Post, content); //pass in the url, the httpmethod and the content object
                var str = await userinfo.Content?.ReadAsStringAsync();
                // JSON members with no matching property and null values are skipped, so they do
                // not make deserialization fail.
                JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                auth = JsonConvert.DeserializeObject<Authentication>(str, jsonSerializerSettings);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error : {0}", e.Message.ToString());
            }
            // After any exception, including a network failure, this is the empty object made
            // earlier, with both properties null.
            return auth;
        }
    }
}
