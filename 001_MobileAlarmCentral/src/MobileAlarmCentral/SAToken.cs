/*
 * A stored access token holding the host, user name, GUID identifier and secret, plus an optional
 * site and client type, serialized to and from JSON with Newtonsoft so it can be kept as text.
 */
using System;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{

    public class SAToken
    {
        public string HostName { get; set; }
        public string Username { get; set; }
        public Guid Id { get; set; }
        public string? Secret { get; set; } 
        public string? Site { get; set; }
        public string? ClientType { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static SAToken? FromJson(string data)
        {
            return JsonConvert.DeserializeObject<SAToken>(data);
        }
    }

}
