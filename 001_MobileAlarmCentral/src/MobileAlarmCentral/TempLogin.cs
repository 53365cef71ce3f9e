using SQLite;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The last sign-in's user name and site, kept after log off so the login page can fill them
    /// in. It holds no secret. The table keeps a single row.
    /// </summary>
    public class TempLogin
    {
        public string Hostname { get; set; }
        public string Username { get; set; }
        public string Site { get; set; }
        public bool ReceiveAlarmsFromMultipleLocations { get; set; }
        public string Telephone { get; set; }
        public string DeviceName { get; set; }

        public TempLogin()
        {
        }

        public TempLogin(Veltelio.Token token, bool receiveAlarmsFromMultipleLocations, string telephone, string deviceName)
        {
            Hostname = token.Hostname;
            Username = token.Username;
            Site = token.Site;
            ReceiveAlarmsFromMultipleLocations = receiveAlarmsFromMultipleLocations;
            Telephone = telephone;
            DeviceName = deviceName;
        }
    }
}
