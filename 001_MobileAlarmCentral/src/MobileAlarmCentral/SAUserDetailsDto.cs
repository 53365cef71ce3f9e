/*
 * A user profile with identity and contact fields, optional lists of relatives and residences, and
 * a small profile image as bytes, which Newtonsoft writes as a Base64 string in ToJson and reads
 * back in FromJson.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MobileAlarmCentral
{
    public class SAUserDetailsDto
    {
        public Guid UserId { get; set; }

        public string PhoneNumber { get; set; }

        public string Name { get; set; }

        public string EmailAddress { get; set; }

        public List<SAUserRelativeDto>? Relatives { get; set; }

        public List<SAUserResidencyDto>? Residences { get; set; }

        public byte[] ProfileImageSmall { get; set; }


        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static SAUserDetailsDto FromJson(string data)
        {
            return JsonConvert.DeserializeObject<SAUserDetailsDto>(data);
        }
    }

}
