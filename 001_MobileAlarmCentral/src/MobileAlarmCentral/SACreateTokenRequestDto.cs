/*
 * Holds the input for creating a token: the host to contact, the user name and password, and
 * fields that describe the device and the client.
 */
namespace MobileAlarmCentral
{
    public class SACreateTokenRequestDto
    {
        public string HostName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string DeviceName { get; set; }

        public string DeviceId { get; set; }

        public string DeviceModel { get; set; }

        public string DeviceOsVersion { get; set; }

        public string DeviceType { get; set; }

        public string ClientType { get; set; }

        public string ClientVersion { get; set; }
    }
}
