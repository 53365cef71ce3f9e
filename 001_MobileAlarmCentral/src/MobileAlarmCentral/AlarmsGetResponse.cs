/*
 * Defines the display colors used for alarms, and a wrapper that pairs an alarm entry with a flag
 * marking it as an alert. The wrapper converts implicitly back to the entry and derives display
 * values from it, such as which name and which device to show.
 */
using System;
using System.Drawing;
using System.Linq;
using Veltelio;
using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The static fields form a shared palette, and each instance carries one background, text and
    /// border choice.
    /// </summary>
    public struct AlarmColors
    {
        public static readonly Color White = Color.FromArgb(245, 245, 245);
        public static readonly Color LightGrey = Color.FromArgb(153, 153, 153);
        public static readonly Color Green = Color.FromArgb(0, 129, 121);

        public static readonly Color DarkGrey = Color.FromArgb(85, 85, 85);
        public static readonly Color Yellow = Color.FromArgb(251, 173, 23);
        public static readonly Color Blue = Color.FromArgb(0, 128, 215);
        public static readonly Color Red = Color.FromArgb(237, 33, 36);

        public Color BackgroundColor;
        public Color TextColor;
        public Color BorderColor;
    }
    
    public struct HealthcareAlarmOrAlert
    {
        public AlarmEntryDto AlarmOrAlert;
        public bool IsAlert;

        public HealthcareAlarmOrAlert(AlarmEntryDto alarmOrAlert, bool isAlert)
        {
            AlarmOrAlert = alarmOrAlert;
            IsAlert = isAlert;
        }

        public static implicit operator AlarmEntryDto(HealthcareAlarmOrAlert a) => a.AlarmOrAlert;

        public bool IsSpecialPatientSignalAlarm => AlarmOrAlert.StateCode == AlarmStateCodes.Present || AlarmOrAlert.StateCode == AlarmStateCodes.Assistance || AlarmOrAlert.StateCode == AlarmStateCodes.EmergencyCall;

        public bool IsHasResidents => AlarmOrAlert.ResidentsInfo != null && AlarmOrAlert.ResidentsInfo.Any();

        public bool IsHasUsers => AlarmOrAlert.Users != null && AlarmOrAlert.Users.Any();

        /// <summary>
        /// Falls back from the first user's name to the joined resident names, then to the zone
        /// information; for example, no users and residents A and B give "A, B".
        /// </summary>
        public string? DefaultUserName(AlarmZones zones) => AlarmOrAlert.Users?.FirstOrDefault()?.Name ?? ResidentsInfoNames ?? zones.Zone.Information;

        public string? ResidentsInfoNames => AlarmOrAlert.ResidentsInfo == null || !AlarmOrAlert.ResidentsInfo.Any() ? null : string.Join(", ", AlarmOrAlert.ResidentsInfo.Select(ri => ri.Name));

        /// <summary>
        /// Uses ControllerName when DeviceName is null, empty or only whitespace.
        /// </summary>
        public string DeviceOrControllerName => String.IsNullOrWhiteSpace(AlarmOrAlert.DeviceName) ? AlarmOrAlert.ControllerName : AlarmOrAlert.DeviceName;

    }
}
