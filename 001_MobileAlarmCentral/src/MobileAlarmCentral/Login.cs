using System;
using SQLite;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The signed-in session, one row in the local settings database. It holds the token parts, so
    /// a restarted app resumes without a new sign-in, and the rights and configuration fetched at
    /// sign-in. The table keeps a single row: sign-in deletes the old one before inserting.
    /// </summary>
    public class Login
    {
        /// <summary>
        /// The token id; it identifies the row when the role name is updated.
        /// </summary>
        [PrimaryKey]
        public Guid Id { get; set; }

        public string Hostname { get; set; }
        public string Username { get; set; }
        public string Secret { get; set; }
        public string Site { get; set; }
        public string ClientType { get; set; }

        public bool ReceiveAlarmsFromMultipleLocations { get; set; }
        public string Telephone { get; set; }
        public string DeviceName { get; set; }
        public string RoleName { get; set; }

        /// <summary>
        /// JSON of App.JournalSiteConfig, restored at start-up.
        /// </summary>
        public string JournalConfig { get; set; }

        /// <summary>
        /// JSON of App.SiteEventConfig.
        /// </summary>
        public string SiteEventConfig { get; set; }

        public bool JournalConfigAvailable { get; set; }
        public bool SiteEventConfigAvailable { get; set; }

        /// <summary>
        /// True when the site had trackable devices at sign-in.
        /// </summary>
        public bool AssignedDevicesAvailable { get; set; }

        /// <summary>
        /// Resident access: may localize residents.
        /// </summary>
        public bool CanLocalize { get; set; }

        /// <summary>
        /// Filled from the employee access's CanLocalize at sign-in: may localize employees.
        /// </summary>
        public bool ReadResident { get; set; }

        /// <summary>
        /// Employee access: may list employees.
        /// </summary>
        public bool CanList { get; set; }

        /// <summary>
        /// Employee access: may equip trackers.
        /// </summary>
        public bool EquipTrackers { get; set; }

        public bool ReportGeoPosition { get; set; }

        /// <summary>
        /// True when the server was newer than the Development compatibility level at sign-in.
        /// </summary>
        public bool ServerIsUp { get; set; }

        public Guid SiteId { get; set; }

        /// <summary>
        /// JSON of App.AssignedDevices.
        /// </summary>
        public string AssignedDevices { get; set; }

        public Login()
        {
        }

        public Login(Veltelio.Token token, bool receiveAlarmsFromMultipleLocations, string telephone, string deviceName, string roleName,
            string journalConfig, string siteEventConfig, bool journalConfigAvailable, bool siteEventConfigAvailable, bool assignedDevicesAvailable,
            bool canLocalize, bool readResident, bool canList, bool equipTrackers, bool reportGeoPosition, bool serverIsUp, Guid siteId, string assignedDevices)
        {
            Id = token.Id;
            Hostname = token.Hostname;
            Username = token.Username;
            Secret = token.Secret;
            Site = token.Site;
            ClientType = token.ClientType;
            ReceiveAlarmsFromMultipleLocations = receiveAlarmsFromMultipleLocations;
            Telephone = telephone;
            DeviceName = deviceName;
            RoleName = roleName;
            JournalConfig = journalConfig;
            SiteEventConfig = siteEventConfig;
            JournalConfigAvailable = journalConfigAvailable;
            SiteEventConfigAvailable = siteEventConfigAvailable;
            AssignedDevicesAvailable = assignedDevicesAvailable;
            CanLocalize = canLocalize;
            ReadResident = readResident;
            CanList = canList;
            EquipTrackers = equipTrackers;
            ReportGeoPosition = reportGeoPosition;
            ServerIsUp = serverIsUp;
            SiteId = siteId;
            AssignedDevices = assignedDevices;
        }
    }
}
