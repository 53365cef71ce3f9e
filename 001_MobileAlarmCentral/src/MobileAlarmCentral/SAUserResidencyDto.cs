/*
 * A residence that a user belongs to, identified by zone and site GUIDs and a name; the
 * JsonProperty attributes map the properties to snake_case keys such as zone_id and site_id in
 * both ToJson and FromJson.
 */
using System;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    public class SAUserResidencyDto
    {
        /// <summary>
        /// Zone identifier.
        /// </summary>
        [JsonProperty("zone_id")]
        public Guid ZoneId { get; set; }

        /// <summary>
        /// Site identifier.
        /// </summary>
        [JsonProperty("site_id")]
        public Guid SiteId { get; set; }

        /// <summary>
        /// Name of Residency.
        /// </summary>
        [JsonProperty("name")] public string Name { get; set; }


        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static SAUserResidencyDto? FromJson(string data)
        {
            return JsonConvert.DeserializeObject<SAUserResidencyDto>(data);
        }
    }
}
