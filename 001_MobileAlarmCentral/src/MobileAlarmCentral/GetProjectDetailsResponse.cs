/*
 * Round-trips the response as JSON with Newtonsoft; FromJson returns null when the text
 * deserializes to null.
 */
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    public class GetProjectDetailsResponse
    {
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static GetProjectDetailsResponse? FromJson(string data)
        {
            return JsonConvert.DeserializeObject<GetProjectDetailsResponse>(data);
        }
    }
}
