// Stands in for the server's database: the in-memory state loaded from the data file, with tokens and the alarm changes that nudge the traffic server.
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace StubServer;

public class Data
{
    public ServerInfo Server { get; set; } = new();
    public List<Site> Sites { get; set; } = new();
    public List<User> Users { get; set; } = new();
    public List<Zone> Zones { get; set; } = new();
    public List<Device> Devices { get; set; } = new();
    public List<Alarm> Events { get; set; } = new();
    public List<CallOptionItem> CallOptions { get; set; } = new();
    public List<TrafficServerItem> TrafficServers { get; set; } = new();
    public DorvovoData Dorvovo { get; set; } = new();
}

public class ServerInfo
{
    public int MajorVersion { get; set; } = 6;
    public int MinorVersion { get; set; } = 13;
    /// <summary>Keys accepted in "Authorization: application base64(key)" before a user signs in.</summary>
    public List<string> ApplicationKeys { get; set; } = new();
    public List<OidcProvider> OidcProviders { get; set; } = new();
    /// <summary>what → language → text.</summary>
    public Dictionary<string, Dictionary<string, string>> Documentation { get; set; } = new();
    public bool SipEnabled { get; set; }
}

public class OidcProvider
{
    public string ProviderName { get; set; }
    public string DisplayName { get; set; }
    public string LogoUri { get; set; }
    public List<string> ClientTypes { get; set; } = new();
    /// <summary>The user name that signs in through this provider's page without a form.</summary>
    public string User { get; set; }
}

public class Site
{
    public Guid SiteId { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public bool UseGroupLogin { get; set; } = true;
    public List<Group> Groups { get; set; } = new();
    public Address Address { get; set; }
    public List<JournalConfigEntry> JournalConfig { get; set; } = new();
    /// <summary>Numbers of the API's EventOpenReason / EventCloseSolution, in display order.</summary>
    public List<int> OpenReasons { get; set; } = new();
    public List<int> CloseSolutions { get; set; } = new();
}

public class JournalConfigEntry
{
    public string EventType { get; set; }
    /// <summary>None, Optional or Never.</summary>
    public string JournalOption { get; set; }
    public List<string> JournalCategories { get; set; } = new();
}

public class Group
{
    public Guid GroupId { get; set; }
    public string Name { get; set; }
    public string SiteRole { get; set; } = "Employee";
    public bool IsExpired { get; set; }
    /// <summary>Rights of the group: CanLocalize, CanList, CanEquipTrackers, ReportGeoPosition, CanRejectWithoutAccept, ManageEventStatuses.</summary>
    public bool CanLocalize { get; set; }
    public bool CanList { get; set; }
    public bool CanEquipTrackers { get; set; }
    public bool ReportGeoPosition { get; set; }
    public bool CanRejectWithoutAccept { get; set; }
    public List<string> ManageEventStatuses { get; set; } = new();
}

public class Address
{
    public string AddressLine1 { get; set; }
    public string AddressLine2 { get; set; }
    public string PostalCode { get; set; }
    public string PostalArea { get; set; }
    public string Country { get; set; }
}

public class User
{
    public Guid UserId { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public string Name { get; set; }
    public string EmailAddress { get; set; }
    public string PhoneNumber { get; set; }
    public string LanguageCode { get; set; } = "nb";
    /// <summary>Employee, Resident or Relative.</summary>
    public string Kind { get; set; } = "Employee";
    public List<Membership> Sites { get; set; } = new();
    public Address BillingAddress { get; set; }
    public List<string> EpjIds { get; set; } = new();
    public string Availability { get; set; } = "Available";
    public DateTime? AvailableFromUtc { get; set; }
    public DateTime? AvailableToUtc { get; set; }
    public List<Relative> Relatives { get; set; } = new();
    /// <summary>Last indoor position: the zone and its time.</summary>
    public Guid? PositionZoneId { get; set; }
    public DateTime? PositionTimestampUtc { get; set; }
}

public class Membership
{
    public Guid SiteId { get; set; }
    public List<Guid> Groups { get; set; } = new();
}

public class Relative
{
    public Guid UserId { get; set; }
    public string Relation { get; set; }
    public string Rule { get; set; }
}

public class Zone
{
    public Guid ZoneId { get; set; }
    public Guid SiteId { get; set; }
    public Guid? ParentZoneId { get; set; }
    public string Name { get; set; }
    public string Title { get; set; }
    /// <summary>Residence, Building, SubZone, Area.</summary>
    public string Type { get; set; } = "Residence";
    public string SubType { get; set; }
    public string Information { get; set; }
    public string DisplayInformation { get; set; }
    public Address Address { get; set; }
    public List<Guid> Residents { get; set; } = new();
    public bool CanSetPresent { get; set; } = true;
    public List<Guid> PresentUsers { get; set; } = new();
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }
}

public class Device
{
    public Guid DeviceId { get; set; }
    public Guid SiteId { get; set; }
    public string Name { get; set; }
    public string Type { get; set; } = "Tracker";
    /// <summary>EmployeeTrackers or ResidentDevices: the equipment filter the app asks by.</summary>
    public string Equipment { get; set; } = "EmployeeTrackers";
    public string SerialNumber { get; set; }
    public Guid? ZoneId { get; set; }
    public Guid? EquippedByUserId { get; set; }
    public bool EquippedFromApp { get; set; }
    public Guid? PositionZoneId { get; set; }
    public DateTime? PositionTimestampUtc { get; set; }
}

public class Alarm
{
    public Guid EventId { get; set; }
    public long EventLogId { get; set; }
    public Guid SiteId { get; set; }
    public Guid ZoneId { get; set; }
    public Guid? DeviceId { get; set; }
    public string TypeCode { get; set; } = "GeneralAlarm";
    public string StateCode { get; set; } = "AlarmCall";
    /// <summary>Alarm or Alert.</summary>
    public string Category { get; set; } = "Alarm";
    public bool Active { get; set; } = true;
    public DateTime CreatedUtc { get; set; }
    public DateTime ChangedUtc { get; set; }
    public Guid? AcceptedByUserId { get; set; }
    public DateTime? AcceptedTimeUtc { get; set; }
    public List<Guid> Users { get; set; } = new();
    public List<ResponseStatusItem> ResponseStatus { get; set; } = new();
    public List<JournalEntry> Journals { get; set; } = new();
    public List<HistoryEntry> History { get; set; } = new();
    public string OpenReason { get; set; }
    public string CloseSolution { get; set; }
    public List<string> Descriptions { get; set; } = new();
    public string RulesSummary { get; set; }
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }
    public List<AttachmentItem> Attachments { get; set; } = new();
}

/// <summary>A picture attached to an alarm (as a camera in the zone takes it); Content is the file in base64.</summary>
public class AttachmentItem
{
    public long AttachmentId { get; set; }
    public string Name { get; set; }
    public DateTime TimestampUtc { get; set; }
    public string ContentType { get; set; } = "image/png";
    public string Content { get; set; }
}

public class ResponseStatusItem
{
    public Guid UserId { get; set; }
    public DateTime? AcceptedTimeUtc { get; set; }
    public DateTime? RejectedTimeUtc { get; set; }
}

public class JournalEntry
{
    public Guid JournalId { get; set; }
    public Guid CreatedByUserId { get; set; }
    public Guid? ResidentUserId { get; set; }
    public string Category { get; set; }
    public string Text { get; set; }
    public DateTime CreatedTimeUtc { get; set; }
}

public class HistoryEntry
{
    public DateTime TimestampUtc { get; set; }
    public string StateCode { get; set; }
    public Guid? UserId { get; set; }
    public string Text { get; set; }
}

public class CallOptionItem
{
    /// <summary>The zone or user the option is offered for.</summary>
    public Guid OwnerId { get; set; }
    public Guid? TargetId { get; set; }
    public string Name { get; set; }
    public List<string> Categories { get; set; } = new();
    public string Transport { get; set; }
    public string Type { get; set; }
    public string Number { get; set; }
    public bool TargetCanSendAudio { get; set; } = true;
    public bool TargetCanSendVideo { get; set; }
}

public class TrafficServerItem
{
    /// <summary>Null or empty means this machine (the configured host).</summary>
    public string HostAddress { get; set; }
    public bool Active { get; set; } = true;
}

public class DorvovoData
{
    public List<JsonObject> Users { get; set; } = new();
    public List<JsonObject> Departments { get; set; } = new();
    public List<JsonObject> ServiceRecipients { get; set; } = new();
    public List<JsonObject> Assessments { get; set; } = new();
    public List<JsonObject> Checklists { get; set; } = new();
    public List<JsonObject> Messages { get; set; } = new();
}

/// <summary>A token issued to a signed-in client: the client's own record ("clients/self").</summary>
public class Session
{
    public Guid TokenId { get; set; }
    public string Secret { get; set; }
    public Guid ClientId { get; set; }
    public Guid UserId { get; set; }
    public Guid? SiteId { get; set; }
    public List<Guid> SelectedGroups { get; set; } = new();
    public string ClientType { get; set; }
    public string ClientVersion { get; set; }
    public string DeviceId { get; set; }
    public string DeviceName { get; set; }
    public string DeviceModel { get; set; }
    public string DeviceOs { get; set; }
    public string PhoneNumber { get; set; }
    public DateTime CreatedUtc { get; set; }
    public List<string> PushHandles { get; set; } = new();
    public string SipDeviceId { get; set; }
    public string SipDevicePassword { get; set; }
    public JsonNode LastStatus { get; set; }
    /// <summary>What the client sent; not kept across a restart.</summary>
    [JsonIgnore]
    public List<LogItem> Log { get; set; } = new();
}

public class LogItem
{
    public DateTime TimestampUtc { get; set; }
    public string Kind { get; set; }
    public string Text { get; set; }
}

public class PendingSignIn
{
    public string State { get; set; }
    public string RedirectUri { get; set; }
    public string ProviderName { get; set; }
    public string ClientType { get; set; }
    public string DeviceName { get; set; }
    public string DeviceId { get; set; }
}

public class Store
{
    public static readonly JsonSerializerOptions Json = new()
    {
        PropertyNameCaseInsensitive = true,
        WriteIndented = true,
        Converters = { new JsonStringEnumConverter() },
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    public readonly object Sync = new();
    public Data Data { get; private set; }
    public string Host { get; private set; }
    public int TrafficPort { get; private set; }
    public int HttpsPort { get; private set; }
    public TrafficServer Traffic { get; set; }
    public List<Session> Sessions { get; } = new();
    public Dictionary<string, JsonObject> DorvovoTokens { get; } = new();
    public Dictionary<string, PendingSignIn> PendingSignIns { get; } = new();
    private long _eventLogId = 1000;

    public static Store Load(string path, string host, int trafficPort, int httpsPort)
    {
        var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(path), Json);
        var store = new Store { Data = data, Host = host, TrafficPort = trafficPort, HttpsPort = httpsPort };
        foreach (var e in data.Events)
            e.EventLogId = e.EventLogId != 0 ? e.EventLogId : ++store._eventLogId;
        return store;
    }

    public User FindUser(Guid id) => Data.Users.FirstOrDefault(u => u.UserId == id);
    public Zone FindZone(Guid id) => Data.Zones.FirstOrDefault(z => z.ZoneId == id);
    public Site FindSite(Guid id) => Data.Sites.FirstOrDefault(s => s.SiteId == id);
    public Device FindDevice(Guid id) => Data.Devices.FirstOrDefault(d => d.DeviceId == id);
    public Alarm FindEvent(Guid id) => Data.Events.FirstOrDefault(e => e.EventId == id);

    /// <summary>The file that keeps the sessions across a restart, as a real server's database does.</summary>
    public string SessionsPath { get; private set; }

    public void LoadSessions(string path)
    {
        SessionsPath = path;
        if (File.Exists(path))
            Sessions.AddRange(JsonSerializer.Deserialize<List<Session>>(File.ReadAllText(path), Json));
    }

    /// <summary>Writes the sessions to their file: called when one is created, changed or deleted.</summary>
    public void SaveSessions()
    {
        lock (Sync)
            File.WriteAllText(SessionsPath, JsonSerializer.Serialize(Sessions, Json));
    }

    public Session FindSession(Guid tokenId, string secret)
    {
        lock (Sync)
            return Sessions.FirstOrDefault(s => s.TokenId == tokenId && s.Secret == secret);
    }

    public Session CreateSession(User user, Guid? siteId, string clientType)
    {
        var session = new Session
        {
            TokenId = Guid.NewGuid(),
            Secret = NewSecret(),
            ClientId = Guid.NewGuid(),
            UserId = user.UserId,
            SiteId = siteId,
            ClientType = clientType,
            CreatedUtc = DateTime.UtcNow,
        };
        lock (Sync)
            Sessions.Add(session);
        return session;
    }

    public static string NewSecret() => Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant();

    public void Record(Session session, string kind, string text)
    {
        lock (Sync)
            session.Log.Add(new LogItem { TimestampUtc = DateTime.UtcNow, Kind = kind, Text = text });
    }

    /// <summary>
    /// Checks "[site/][impersonated|]username:password" and issues a token. Returns null when the
    /// user, password, site or impersonation is not accepted.
    /// </summary>
    public Session SignIn(string basicCredentials, string clientType)
    {
        string decoded;
        try { decoded = Encoding.UTF8.GetString(Convert.FromBase64String(basicCredentials)); }
        catch (FormatException) { return null; }
        var colon = decoded.IndexOf(':');
        if (colon < 0) return null;
        var name = decoded.Substring(0, colon);
        var password = decoded.Substring(colon + 1);
        string siteCode = null, impersonated = null;
        var slash = name.IndexOf('/');
        if (slash >= 0) { siteCode = name.Substring(0, slash); name = name.Substring(slash + 1); }
        var bar = name.IndexOf('|');
        if (bar >= 0) { impersonated = name.Substring(0, bar); name = name.Substring(bar + 1); }

        lock (Sync)
        {
            var user = Data.Users.FirstOrDefault(u => string.Equals(u.Username, name, StringComparison.OrdinalIgnoreCase));
            if (user == null || user.Password != password)
                return null;
            if (impersonated != null)
            {
                // Only an employee of a site the impersonated user belongs to may act as that user.
                var target = Data.Users.FirstOrDefault(u => string.Equals(u.Username, impersonated, StringComparison.OrdinalIgnoreCase));
                if (target == null || user.Kind != "Employee" || !target.Sites.Any(ts => user.Sites.Any(us => us.SiteId == ts.SiteId)))
                    return null;
                user = target;
            }
            Guid? siteId = null;
            if (!string.IsNullOrWhiteSpace(siteCode))
            {
                var site = Data.Sites.FirstOrDefault(s => string.Equals(s.Code, siteCode.Trim(), StringComparison.OrdinalIgnoreCase));
                if (site == null || !user.Sites.Any(m => m.SiteId == site.SiteId))
                    return null;
                siteId = site.SiteId;
            }
            else if (user.Sites.Count == 1)
            {
                siteId = user.Sites[0].SiteId;
            }
            return CreateSession(user, siteId, clientType);
        }
    }

    /// <summary>The site the session works in: its selection, else the user's only or first site.</summary>
    public Site SessionSite(Session session)
    {
        var user = FindUser(session.UserId);
        var siteId = session.SiteId ?? user?.Sites.FirstOrDefault()?.SiteId;
        return siteId == null ? null : FindSite(siteId.Value);
    }

    /// <summary>The groups (roles) in force for the session: the selected ones, else all of the user's groups on the site.</summary>
    public List<Group> SessionGroups(Session session)
    {
        var site = SessionSite(session);
        var user = FindUser(session.UserId);
        if (site == null || user == null) return new List<Group>();
        var member = user.Sites.FirstOrDefault(m => m.SiteId == site.SiteId);
        var ids = session.SelectedGroups.Count > 0 ? session.SelectedGroups : member?.Groups ?? new List<Guid>();
        return site.Groups.Where(g => ids.Contains(g.GroupId)).ToList();
    }

    /// <summary>Adds a new active alarm in a zone, as a resident's alarm device would, and nudges the connected clients.</summary>
    public Alarm RaiseAlarm(Zone zone, string typeCode, string stateCode, string category, Guid? deviceId, string description, double? latitude = null, double? longitude = null)
    {
        Alarm alarm;
        lock (Sync)
        {
            var now = DateTime.UtcNow;
            alarm = new Alarm
            {
                EventId = Guid.NewGuid(),
                EventLogId = ++_eventLogId,
                SiteId = zone.SiteId,
                ZoneId = zone.ZoneId,
                DeviceId = deviceId ?? Data.Devices.FirstOrDefault(d => d.ZoneId == zone.ZoneId && d.Equipment != "EmployeeTrackers")?.DeviceId,
                TypeCode = typeCode,
                StateCode = stateCode ?? "AlarmCall",
                Category = category ?? (typeCode.EndsWith("Alert") ? "Alert" : "Alarm"),
                CreatedUtc = now,
                ChangedUtc = now,
                Users = zone.Residents.ToList(),
                Latitude = latitude ?? zone.Latitude,
                Longitude = longitude ?? zone.Longitude,
            };
            if (!string.IsNullOrEmpty(description))
                alarm.Descriptions.Add(description);
            alarm.History.Add(new HistoryEntry { TimestampUtc = now, StateCode = alarm.StateCode, Text = "raised" });
            Data.Events.Add(alarm);
        }
        Nudge(alarm, true);
        return alarm;
    }

    /// <summary>Records a change of an alarm and nudges the connected clients so they fetch it again.</summary>
    public void Changed(Alarm alarm, string stateCode, Guid? userId, string text)
    {
        lock (Sync)
        {
            alarm.ChangedUtc = DateTime.UtcNow;
            if (stateCode != null)
                alarm.StateCode = stateCode;
            alarm.History.Add(new HistoryEntry { TimestampUtc = alarm.ChangedUtc, StateCode = alarm.StateCode, UserId = userId, Text = text });
        }
        Nudge(alarm, false);
    }

    public void Close(Alarm alarm, Guid? userId, string text)
    {
        lock (Sync)
            alarm.Active = false;
        Changed(alarm, "Inactive", userId, text);
    }

    /// <summary>
    /// Sends "ALARM 30 {eventId} {type} {state}" and "NudgeEventChangedNotification {base64 json}"
    /// to the traffic-server clients of the alarm's site.
    /// </summary>
    public int Nudge(Alarm alarm, bool isNew)
    {
        if (Traffic == null) return 0;
        var zone = FindZone(alarm.ZoneId);
        var now = DateTime.UtcNow;
        var nudge = new JsonObject
        {
            ["NotificationId"] = Guid.NewGuid().ToString(),
            ["Message"] = $"{alarm.TypeCode} {zone?.Name}".Trim(),
            ["Sound"] = alarm.Active ? "alarmcall" : "dingdong",
            ["Properties"] = new JsonObject
            {
                ["notificationOriginTimeUtc"] = alarm.ChangedUtc.ToString("o"),
                ["pushSentTimeUtc"] = now.ToString("o"),
                ["sendEventReceivedAck"] = isNew,
                ["eventLogId"] = alarm.EventLogId,
                ["eventId"] = alarm.EventId.ToString(),
            },
        };
        var json = Convert.ToBase64String(Encoding.UTF8.GetBytes(nudge.ToJsonString()));
        Traffic.Broadcast(alarm.SiteId, $"ALARM 30 {alarm.EventId} {Enums.N(Enums.AlarmTypeCodes, alarm.TypeCode)} {Enums.N(Enums.AlarmStateCodes, alarm.StateCode)}");
        return Traffic.Broadcast(alarm.SiteId, "NudgeEventChangedNotification " + json);
    }
}
