using System;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A relative linked to a user within a site; JSON names are set by the attributes.
    /// </summary>
    public class SAUserRelativeDto
    {
        /// <summary>
        /// Site identifier.
        /// </summary>
        [JsonProperty("site_id")] public Guid SiteId { get; set; }

        /// <summary>
        /// User identifier.
        /// </summary>
        [JsonProperty("user_id")] public Guid UserId { get; set; }

        /// <summary>
        /// Relation to comuser id.
        /// </summary>
        [JsonProperty("relation")] public string Relation { get; set; }

        /// <summary>
        /// User name.
        /// </summary>
        [JsonProperty("name")] public string Name { get; set; }

        /// <summary>
        /// User email.
        /// </summary>
        [JsonProperty("email")] public string Email { get; set; }

        /// <summary>
        /// User phone.
        /// </summary>
        [JsonProperty("phone")] public string Phone { get; set; }


        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static SAUserRelativeDto? FromJson(string data)
        {
            return JsonConvert.DeserializeObject<SAUserRelativeDto>(data);
        }
    }
}
