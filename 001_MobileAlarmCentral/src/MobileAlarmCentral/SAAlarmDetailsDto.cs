using System;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Alarm related information.
    /// </summary>
    public class SAAlarmDetailsDto
    {
        /// <summary>
        /// Alarm identifier.
        /// </summary>
        [JsonProperty("id")] public Guid Id { get; internal set; }

        /// <summary>
        /// Display name of alarm.
        /// </summary>
        [JsonProperty("display_name")] public string? DisplayName { get; internal set; }

        /// <summary>
        /// Property names in the JSON follow the JsonProperty attributes, not the C# names.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static SAAlarmDetailsDto? FromJson(string data)
        {
            return JsonConvert.DeserializeObject<SAAlarmDetailsDto>(data);
        }
    }
}
