/*
 * Converts the response to and from JSON text with Newtonsoft, and FromJson yields null for a JSON
 * null.
 */
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    public class GetProjectFunctionsResponse
    {
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static GetProjectFunctionsResponse? FromJson(string data)
        {
            return JsonConvert.DeserializeObject<GetProjectFunctionsResponse>(data);
        }
    }
}
