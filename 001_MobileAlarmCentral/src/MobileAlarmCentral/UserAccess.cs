using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    /// <summary>
    /// One access right of the signed-in care-system user for the chosen department, for example
    /// a name with the level granted for it. UserAccessHelper checks the stored list.
    /// </summary>
    public class UserAccess
    {
        public string name { get; set; }
        public string accessLevel { get; set; }

        /// <summary>
        /// Fetches the user's access list for KeyStore.DepartmentId and stores it as JSON in
        /// KeyStore.UserAccessList. On failure the stored list is left as it was.
        /// </summary>
        public async Task GetUserAccess()
        {
            var networkHelper = new NetworkHelper();

            try
            {
                var url = $@"Dorvovo/UserAccess?DepartmentId={KeyStore.DepartmentId}";

                var response = await networkHelper.SendRequest(url, HttpMethod.Get);
                // A null Content makes the await throw, which ends in the catch.
                var json = await response.Content?.ReadAsStringAsync();

                var jsonSettings = new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                // Parsed before it is stored, so a reply that is not an access list is not kept.
                var userAccessList = JsonConvert.DeserializeObject<List<UserAccess>>(json, jsonSettings);
                KeyStore.UserAccessList = JsonConvert.SerializeObject(userAccessList);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error :" + e.Message.ToString());
            }
        }
    }
}
