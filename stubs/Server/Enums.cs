// Stands in for the numbering of the API's enums (as the generated client's enums define them): the data file names values, the JSON carries numbers.
using System.Text.Json.Nodes;

namespace StubServer;

public static class Enums
{
    public static readonly Dictionary<string, int> AlarmTypeCodes = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Unknown"] = 0, ["GeneralAlarm"] = 1, ["PatientSignalAlarm"] = 2, ["FixedSocialCareAlarm"] = 4, ["Obsolete5"] = 5,
        ["MobileAssaultAlarm"] = 6, ["FixedAssaultAlarm"] = 7, ["HighTemperatureAlarm"] = 8, ["LowTemperatureAlarm"] = 9, ["WanderingAlarm"] = 10,
        ["MobileSocialCareAlarm"] = 11, ["OutOfBedAlarm"] = 12, ["GpsTrackingAlarm"] = 13, ["MobileAssistanceAlarm"] = 14, ["OutOfRoomAlarm"] = 15,
        ["FireAlarm"] = 47, ["NotClosedAlarm"] = 899, ["NotOutOfBedAlarm"] = 900, ["InactivityAlarm"] = 901, ["Obsolete902"] = 902,
        ["SoundLevelAlarm"] = 903, ["EpilepsyAlarm"] = 904, ["LowFoodIntakeAlarm"] = 905, ["PronePositionAlarm"] = 906, ["IncontinenceAlarm"] = 907,
        ["NotBackInBedAlarm"] = 908, ["StoveGuardAlarm"] = 909, ["WaterLeakageAlarm"] = 910, ["UprightInBedAlarm"] = 911, ["ActivityAlarm"] = 912,
        ["PersonEntersRoomAlarm"] = 913, ["OutOfChairAlarm"] = 914, ["TooLongGoneAlarm"] = 915, ["AbsenceAlarm"] = 916,
        ["LackOfMovementInBedAlarm"] = 917, ["MedicinesNotTakenAlarm"] = 918, ["MedicineSoonEmptyAlarm"] = 919, ["MedicineEmptyAlarm"] = 920,
        ["RespirationRateAlarm"] = 921, ["OxygenSaturationAlarm"] = 922, ["MedicineNotTakenAlarm"] = 923, ["OfflineAlert"] = 950,
        ["BatteryLowAlert"] = 951, ["BatteryFailureAlert"] = 952, ["JammedAlert"] = 953, ["PowerFailureAlert"] = 954, ["TamperAlert"] = 955,
        ["LowSignalAlert"] = 956, ["CriticallyLowBatteryAlert"] = 957, ["MalfunctionAlert"] = 966, ["MalfunctionContentContainerAlert"] = 967,
        ["MalfunctionExcessContainerAlert"] = 968, ["LoggedOutAlert"] = 980, ["HighEnergyAlert"] = 981, ["LowEnergyAlert"] = 982,
        ["LoadErrorAlert"] = 984, ["MaintenanceNeededAlert"] = 1001, ["PowerOverloadAlert"] = 1002, ["ConfigurationAlert"] = 1003,
        ["OutdatedSoftwareAlert"] = 1004, ["PowerOffAlert"] = 1005, ["LightsOnMiracle"] = 10003, ["LightsOffMiracle"] = 10004,
        ["LockedMiracle"] = 10007, ["UnlockedMiracle"] = 10008, ["DoorCallMiracle"] = 10009, ["OpenMiracle"] = 10010, ["ClosedMiracle"] = 10011,
        ["VideoSupervisionMiracle"] = 10012, ["DigitalSupervisionMiracle"] = 10013, ["MedicineTakenMiracle"] = 10014, ["PresentMiracle"] = 10015,
        ["TwoWaySpeechMiracle"] = 10016, ["RegularCallMiracle"] = 10017, ["SocialCareAlarmCallMiracle"] = 10018,
    };

    public static readonly Dictionary<string, int> AlarmStateCodes = Table("Inactive", "AlarmCall", "Present", "Assistance", "EmergencyCall", "Deactivated");
    public static readonly Dictionary<string, int> ZoneType = Table("SubZone", "Residence", "Area", "Building");
    public static readonly Dictionary<string, int> ZoneSubType = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Undefined"] = 0, ["Kitchen"] = 1, ["Bathroom"] = 2, ["Livingroom"] = 3, ["Bedroom"] = 4, ["Hall"] = 5, ["Basement"] = 6,
        ["Corridor"] = 7, ["Office"] = 8, ["Attic"] = 9, ["Storage"] = 10, ["Bedpost"] = 11, ["House"] = 1001, ["Apartment"] = 1002, ["Room"] = 1003,
    };
    public static readonly Dictionary<string, int> CallConnectType = Table("AppPhone", "Direct");
    public static readonly Dictionary<string, int> CallCategory = Table("TwoWaySpeech");
    public static readonly Dictionary<string, int> AudioVideoTransport = Table("Http");
    public static readonly Dictionary<string, int> Availability = Table("Available", "Unavailable");
    public static readonly Dictionary<string, int> SiteRole = Table("Employee");
    public static readonly Dictionary<string, int> JournalOption = Table("None", "Optional", "Never");
    public static readonly Dictionary<string, int> JournalCategory = Table("DigitalSupervision", "SocialCareAlarm", "Localization", "PatientSignal", "Medication");
    public static readonly Dictionary<string, int> EventCategory = Table("Alarm");
    public static readonly Dictionary<string, int> DeviceType = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Invalid"] = 0, ["Alarm"] = 1002, ["AssaultAlarm"] = 1036, ["SocialCareAlarm"] = 1037, ["Camera"] = 1038, ["Tracker"] = 1039, ["Beacon"] = 1040,
        ["TrackerLargeButton"] = 1041, ["MotionDetector"] = 1042, ["DoorSensor"] = 1043, ["PullCord"] = 1044, ["SmokeDetector"] = 1045,
        ["FallDetector"] = 1046, ["TrackingTag"] = 1052, ["AlarmTriggerForResident"] = 1059,
    };

    private static Dictionary<string, int> Table(params string[] names) =>
        names.Select((n, i) => (n, i)).ToDictionary(p => p.n, p => p.i, StringComparer.OrdinalIgnoreCase);

    /// <summary>The number of a value named in the data file (a number written as text is kept; anything else is 0).</summary>
    public static int N(Dictionary<string, int> table, string name) =>
        name != null && table.TryGetValue(name, out var i) ? i : int.TryParse(name, out i) ? i : 0;

    public static int? NOrNull(Dictionary<string, int> table, string name) => name == null ? null : N(table, name);

    public static List<int> N(Dictionary<string, int> table, IEnumerable<string> names) => (names ?? Enumerable.Empty<string>()).Select(n => N(table, n)).ToList();

    /// <summary>The name of a value sent as a number or a name (a number the table lacks is kept as text).</summary>
    public static string Name(Dictionary<string, int> table, JsonNode node)
    {
        if (node is not JsonValue v) return null;
        var text = v.ToString();
        if (int.TryParse(text, out var i))
            return table.FirstOrDefault(p => p.Value == i).Key ?? text;
        return table.Keys.FirstOrDefault(k => string.Equals(k, text, StringComparison.OrdinalIgnoreCase)) ?? text;
    }
}
