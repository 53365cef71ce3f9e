#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// The site's name and the user's primary zone on it, read by
    /// HealthcareClient.GetMySiteInfoCompatAsync into App.SiteName and App.PrimaryZone (the rest
    /// of the class is in UnityWebApiDtos.cs).
    /// </summary>
    public partial class GetUserMySiteInfoResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("SiteName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SiteName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("PrimaryZone", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ZoneInfoDto PrimaryZone { get; set; }
    }

}

#pragma warning restore
