/*
 * Turns alarm data from the web service client into what the app shows: a title, an icon pair with
 * an optional title override, and a zone breakdown with a hierarchy string. The raw overloads take
 * a type code, state code, acceptance time and assignments. The AlarmEntryDto and
 * HistoricEventItemDto overloads unpack those fields and forward them. In both the title and icon
 * logic, an alarm state that is one of four call states beats the type code, and for titles a
 * non-blank display name beats both. GetZones builds an AlarmZones that GetHierarchy then turns
 * into a path of the two levels above the zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Veltelio;
using Veltelio.UnityWebService.Client;
using MobileAlarmCentral.Resx;

namespace MobileAlarmCentral
{
    public static class AlarmDisplayUtils
    {
        /// <summary>
        /// Picks a title in three tiers. A non-blank displayName is returned as is. Otherwise a
        /// state of AlarmCall, Present, Assistance or EmergencyCall names the title. Otherwise the
        /// type does, with Unknown for any type not listed below. Example: displayName "  ", type
        /// FireAlarm and status Present give the Present text, while the same call with a null
        /// status gives the FireAlarm text.
        /// </summary>
        public static string GetTitle(string displayName, AlarmTypeCodes type, AlarmStateCodes? status)
        {
            // Whitespace-only names count as missing, so a name made only of spaces falls through
            // to the code-based titles.
            if (!string.IsNullOrWhiteSpace(displayName))
            {
                return displayName;
            }
            if (status.HasValue)
            {
                // A null status, or any state value other than the four below, does not return
                // here and drops through to the type switch.
                switch (status.Value)
                {
                    case AlarmStateCodes.AlarmCall:
                        return AppResources.AlarmCall;
                    case AlarmStateCodes.Present:
                        return AppResources.Present;
                    case AlarmStateCodes.Assistance:
                        return AppResources.Assistance;
                    case AlarmStateCodes.EmergencyCall:
                        return AppResources.EmergencyCall;
                }
            }
            // Only these seven type codes map to a named title; any other type, for example
            // FixedSocialCareAlarm, yields the Unknown text.
            switch (type)
            {
                case AlarmTypeCodes.FixedAssaultAlarm:
                    return AppResources.FixedAssaultAlarm;
                case AlarmTypeCodes.MobileAssaultAlarm:
                    return AppResources.MobileAssaultAlarm;
                case AlarmTypeCodes.WanderingAlarm:
                    return AppResources.WanderingAlarm;
                case AlarmTypeCodes.OutOfBedAlarm:
                    return AppResources.OutOfBedAlarm;
                case AlarmTypeCodes.FireAlarm:
                    return AppResources.FireAlarm;
                case AlarmTypeCodes.SoundLevelAlarm:
                    return AppResources.SoundLevelAlarm;
                case AlarmTypeCodes.EpilepsyAlarm:
                    return AppResources.EpilepsyAlarm;

                default:
                    return AppResources.Unknown;
            }
        }

        /// <summary>
        /// Splits an alarm's zone list, which runs from the alarm's own zone outward. When that
        /// zone is a sub zone of a residence (a kitchen, bathroom, bedroom and the like), it
        /// becomes SubZone and the next one the Zone. Missing levels stay null.
        /// </summary>
        public static AlarmZones GetZones(IEnumerable<ZoneInfoDto> zones)
        {
            // A null sequence becomes an empty list and null entries are dropped, so the indexes
            // below count only real zones; with an empty list every level of the result stays
            // null.
            var zoneList = zones?.Where(z => z != null).ToList() ?? new List<ZoneInfoDto>();
            var alarmZones = new AlarmZones();

            var index = 0;
            // The sub zone test needs at least two zones, so a lone zone is always used as Zone
            // even when its SubType marks a residence sub zone. SubType must lie strictly between
            // Undefined and House in the enum's order, so both ends are excluded.
            if (zoneList.Count > 1 && zoneList[0].SubType > ZoneSubType.Undefined && zoneList[0].SubType < ZoneSubType.House)
            {
                alarmZones.SubZone = zoneList[0];
                alarmZones.IsComingFromSubZoneOfResidence = true;
                // Shifts the window by one so that the zone after the sub zone becomes Zone.
                index = 1;
            }

            // ElementAtOrDefault yields null past the end of the list. Example: [Kitchen (sub
            // zone), Apartment, Floor, Building] gives SubZone Kitchen, Zone Apartment, ParentZone
            // Floor and GrandParentZone Building. [Apartment, Floor] gives Zone Apartment,
            // ParentZone Floor and a null GrandParentZone. Zones more than two places after Zone
            // are ignored.
            alarmZones.Zone = zoneList.ElementAtOrDefault(index);
            alarmZones.ParentZone = zoneList.ElementAtOrDefault(index + 1);
            alarmZones.GrandParentZone = zoneList.ElementAtOrDefault(index + 2);
            return alarmZones;
        }

        /// <summary>
        /// alarm must not be null.
        /// </summary>
        public static AlarmZones GetZones(AlarmEntryDto alarm)
        {
            // A null ZoneInfo list is handled by the other overload and gives an AlarmZones with
            // every level null.
            return GetZones(alarm.ZoneInfo);
        }

        /// <summary>
        /// The levels above the zone, outermost first, for example "Building A > Floor 2". Missing
        /// or blank names are left out, so it can be empty.
        /// </summary>
        public static string GetHierarchy(AlarmZones zones)
        {
            // The grandparent comes first so the path reads from outermost to innermost. Join with
            // one remaining name gives that name without a separator, and with none it gives an
            // empty string. Example: a null GrandParentZone and a ParentZone named "Floor 2" give
            // "Floor 2".
            return string.Join(" > ", new[] { zones.GrandParentZone?.Name, zones.ParentZone?.Name }.Where(n => !string.IsNullOrWhiteSpace(n)));
        }

        public static string GetTitle(AlarmEntryDto alarm)
        {
            // Forwards the display name, type and state, so the three-tier order of the other
            // overload applies; alarm must not be null.
            return GetTitle(alarm.DisplayName, alarm.TypeCode, alarm.StateCode);
        }

        /// <summary>
        /// Builds the icons in three passes whose order decides the result. First the type sets
        /// Icon and OverrideTitle. Then StateIcon is set from assignment and acceptance. Last, a
        /// call state overrides Icon and OverrideTitle, and for Present also StateIcon. Example: a
        /// FireAlarm that is accepted, has assignments and has state Assistance gets the Assistance
        /// icon and title together with the accepted state icon.
        /// </summary>
        public static AlarmIcons GetIcons(AlarmTypeCodes type, DateTime? acceptedTimeUtc, AlarmStateCodes? status, AlarmEntryAssignmentDto assignments)
        {
            // Starts from the default value, so fields a case does not set keep their defaults.
            // Obsolete5, LowEnergyAlert and HighEnergyAlert set only Icon and leave OverrideTitle
            // at its default.
            AlarmIcons iconMap = default(AlarmIcons);
            // Each case pairs one icon character with a localized title. Several types share a
            // character: ConfigurationAlert and the three Malfunction alerts, and NotOutOfBedAlarm
            // with LackOfMovementInBedAlarm. For those types the title is what tells them apart.
            switch (type)
            {
                case AlarmTypeCodes.FixedSocialCareAlarm:
                    iconMap.Icon = '\uE818';
                    iconMap.OverrideTitle = AppResources.FixedSocialCareAlarm;
                    break;
                case AlarmTypeCodes.FixedAssaultAlarm:
                    iconMap.Icon = '\uE81A';
                    iconMap.OverrideTitle = AppResources.FixedAssaultAlarm;
                    break;
                case AlarmTypeCodes.MobileAssaultAlarm:
                    iconMap.Icon = '\uE802';
                    iconMap.OverrideTitle = AppResources.MobileAssaultAlarm;
                    break;
                case AlarmTypeCodes.WanderingAlarm:
                    iconMap.Icon = '\uE80B';
                    iconMap.OverrideTitle = AppResources.WanderingAlarm;
                    break;
                case AlarmTypeCodes.OutOfBedAlarm:
                    iconMap.Icon = '\uE814';
                    iconMap.OverrideTitle = AppResources.OutOfBedAlarm;
                    break;
                case AlarmTypeCodes.FireAlarm:
                    iconMap.Icon = '\uE807';
                    iconMap.OverrideTitle = AppResources.FireAlarm;
                    break;
                case AlarmTypeCodes.SoundLevelAlarm:
                    iconMap.Icon = '\uE812';
                    iconMap.OverrideTitle = AppResources.SoundLevelAlarm;
                    break;
                case AlarmTypeCodes.EpilepsyAlarm:
                    iconMap.Icon = '\uE80D';
                    iconMap.OverrideTitle = AppResources.EpilepsyAlarm;
                    break;
                case AlarmTypeCodes.LowFoodIntakeAlarm:
                    iconMap.Icon = '\uE816';
                    iconMap.OverrideTitle = AppResources.LowFoodIntakeAlarm;
                    break;
                case AlarmTypeCodes.PronePositionAlarm:
                    iconMap.Icon = '\uE813';
                    iconMap.OverrideTitle = AppResources.PronePositionAlarm;
                    break;
                case AlarmTypeCodes.IncontinenceAlarm:
                    iconMap.Icon = '\uE834';
                    iconMap.OverrideTitle = AppResources.IncontinenceAlarm;
                    break;
                case AlarmTypeCodes.NotBackInBedAlarm:
                    iconMap.Icon = '\uE80F';
                    iconMap.OverrideTitle = AppResources.NotBackInBedAlarm;
                    break;
                case AlarmTypeCodes.StoveGuardAlarm:
                    iconMap.Icon = '\uE823';
                    iconMap.OverrideTitle = AppResources.StoveGuardAlarm;
                    break;
                case AlarmTypeCodes.WaterLeakageAlarm:
                    iconMap.Icon = '\uE817';
                    iconMap.OverrideTitle = AppResources.WaterLeakageAlarm;
                    break;
                case AlarmTypeCodes.LowTemperatureAlarm:
                    iconMap.Icon = '\uE82C';
                    iconMap.OverrideTitle = AppResources.LowTemperatureAlarm;
                    break;
                case AlarmTypeCodes.HighTemperatureAlarm:
                    iconMap.Icon = '\uE810';
                    iconMap.OverrideTitle = AppResources.HighTemperatureAlarm;
                    break;
                case AlarmTypeCodes.Obsolete5:
                    iconMap.Icon = '\uE809';
                    break;
                case AlarmTypeCodes.MobileSocialCareAlarm:
                    iconMap.Icon = '\uE82E';
                    iconMap.OverrideTitle = AppResources.MobileSocialCareAlarm;
                    break;
                case AlarmTypeCodes.GpsTrackingAlarm:
                    iconMap.Icon = '\uE80C';
                    iconMap.OverrideTitle = AppResources.GpsTrackingAlarm;
                    break;
                case AlarmTypeCodes.NotClosedAlarm:
                    iconMap.Icon = '\uF2DC';
                    iconMap.OverrideTitle = AppResources.NotClosedAlarm;
                    break;
                case AlarmTypeCodes.NotOutOfBedAlarm:
                    iconMap.Icon = '\uE824';
                    iconMap.OverrideTitle = AppResources.NotOutOfBedAlarm;
                    break;
                case AlarmTypeCodes.InactivityAlarm:
                    iconMap.Icon = '\uE822';
                    iconMap.OverrideTitle = AppResources.InactivityAlarm;
                    break;
                case AlarmTypeCodes.MedicineNotTakenAlarm:
                    iconMap.Icon = '\uE83D';
                    iconMap.OverrideTitle = AppResources.MedicineNotTakenAlarm;
                    break;
                case AlarmTypeCodes.MedicinesNotTakenAlarm:
                    iconMap.Icon = '\uE835';
                    iconMap.OverrideTitle = AppResources.MedicinesNotTakenAlarm;
                    break;
                case AlarmTypeCodes.MedicineSoonEmptyAlarm:
                    iconMap.Icon = '\uE83E';
                    iconMap.OverrideTitle = AppResources.MedicineSoonEmptyAlarm;
                    break;
                case AlarmTypeCodes.MedicineEmptyAlarm:
                    iconMap.Icon = '\uE833';
                    iconMap.OverrideTitle = AppResources.MedicineEmptyAlarm;
                    break;
                case AlarmTypeCodes.UprightInBedAlarm:
                    iconMap.Icon = '\uE83B';
                    iconMap.OverrideTitle = AppResources.UprightInBedAlarm;
                    break;
                case AlarmTypeCodes.ActivityAlarm:
                    iconMap.Icon = '\uE832';
                    iconMap.OverrideTitle = AppResources.ActivityAlarm;
                    break;
                case AlarmTypeCodes.PersonEntersRoomAlarm:
                    iconMap.Icon = '\uE838';
                    iconMap.OverrideTitle = AppResources.PersonEntersRoomAlarm;
                    break;
                case AlarmTypeCodes.OutOfChairAlarm:
                    iconMap.Icon = '\uE837';
                    iconMap.OverrideTitle = AppResources.OutOfChairAlarm;
                    break;
                case AlarmTypeCodes.TooLongGoneAlarm:
                    iconMap.Icon = '\uE83A';
                    iconMap.OverrideTitle = AppResources.TooLongGoneAlarm;
                    break;
                case AlarmTypeCodes.AbsenceAlarm:
                    iconMap.Icon = '\uE831';
                    iconMap.OverrideTitle = AppResources.AbsenceAlarm;
                    break;
                case AlarmTypeCodes.RespirationRateAlarm:
                    iconMap.Icon = '\uE84A';
                    iconMap.OverrideTitle = AppResources.RespirationRateAlarm;
                    break;
                case AlarmTypeCodes.OxygenSaturationAlarm:
                    iconMap.Icon = '\uE84D';
                    iconMap.OverrideTitle = AppResources.OxygenSaturationAlarm;
                    break;
                case AlarmTypeCodes.OutOfRoomAlarm:
                    iconMap.Icon = '\uE839';
                    iconMap.OverrideTitle = AppResources.OutOfRoomAlarm;
                    break;
                case AlarmTypeCodes.PatientSignalAlarm:
                    // PatientSignalAlarm takes the NurseCall text rather than a resource named
                    // after its type code.
                    iconMap.Icon = '\uE808';
                    iconMap.OverrideTitle = AppResources.NurseCall;
                    break;
                case AlarmTypeCodes.MobileAssistanceAlarm:
                    iconMap.Icon = '\uE803';
                    iconMap.OverrideTitle = AppResources.MobileAssistanceAlarm;
                    break;
                case AlarmTypeCodes.LackOfMovementInBedAlarm:
                    iconMap.Icon = '\uE824';
                    iconMap.OverrideTitle = AppResources.LackOfMovementInBedAlarm;
                    break;
                case AlarmTypeCodes.OfflineAlert:
                    iconMap.Icon = '\uE801';
                    iconMap.OverrideTitle = AppResources.OfflineAlert;
                    break;
                case AlarmTypeCodes.BatteryLowAlert:
                    iconMap.Icon = '\uE836';
                    iconMap.OverrideTitle = AppResources.BatteryLowAlert;
                    break;
                case AlarmTypeCodes.CriticallyLowBatteryAlert:
                    iconMap.Icon = '\uE81B';
                    iconMap.OverrideTitle = AppResources.CriticallyLowBatteryAlert;
                    break;
                case AlarmTypeCodes.BatteryFailureAlert:
                    iconMap.Icon = '\uE81C';
                    iconMap.OverrideTitle = AppResources.BatteryFailureAlert;
                    break;
                case AlarmTypeCodes.JammedAlert:
                    iconMap.Icon = '\uE825';
                    iconMap.OverrideTitle = AppResources.JammedAlert;
                    break;
                case AlarmTypeCodes.PowerFailureAlert:
                    iconMap.Icon = '\uE81D';
                    iconMap.OverrideTitle = AppResources.PowerFailureAlert;
                    break;
                case AlarmTypeCodes.TamperAlert:
                    iconMap.Icon = '\uE800';
                    iconMap.OverrideTitle = AppResources.TamperAlert;
                    break;
                case AlarmTypeCodes.LoggedOutAlert:
                    iconMap.Icon = '\uA09A';
                    iconMap.OverrideTitle = AppResources.LoggedOutAlert;
                    break;
                case AlarmTypeCodes.LowEnergyAlert:
                    iconMap.Icon = '\uE829';
                    break;
                case AlarmTypeCodes.HighEnergyAlert:
                    iconMap.Icon = '\uE82A';
                    break;
                case AlarmTypeCodes.LowSignalAlert:
                    iconMap.Icon = '\uE81F';
                    iconMap.OverrideTitle = AppResources.LowSignalAlert;
                    break;
                case AlarmTypeCodes.MaintenanceNeededAlert:
                    iconMap.Icon = '\uA01A';
                    iconMap.OverrideTitle = AppResources.MaintenanceNeededAlert;
                    break;
                case AlarmTypeCodes.LoadErrorAlert:
                    iconMap.Icon = '\uE811';
                    iconMap.OverrideTitle = AppResources.LoadErrorAlert;
                    break;
                case AlarmTypeCodes.PowerOverloadAlert:
                    iconMap.Icon = '\uE82B';
                    iconMap.OverrideTitle = AppResources.PowerOverloadAlert;
                    break;
                case AlarmTypeCodes.OutdatedSoftwareAlert:
                    iconMap.Icon = '\uE846';
                    iconMap.OverrideTitle = AppResources.OutdatedSoftwareAlert;
                    break;
                case AlarmTypeCodes.PowerOffAlert:
                    iconMap.Icon = '\uE88B';
                    iconMap.OverrideTitle = AppResources.PowerOffAlert;
                    break;
                case AlarmTypeCodes.ConfigurationAlert:
                    iconMap.Icon = '\uE819';
                    iconMap.OverrideTitle = AppResources.ConfigurationAlert;
                    break;
                case AlarmTypeCodes.MalfunctionAlert:
                    iconMap.Icon = '\uE819';
                    iconMap.OverrideTitle = AppResources.MalfunctionAlert;
                    break;
                case AlarmTypeCodes.MalfunctionContentContainerAlert:
                    iconMap.Icon = '\uE819';
                    iconMap.OverrideTitle = AppResources.MalfunctionContentContainerAlert;
                    break;
                case AlarmTypeCodes.MalfunctionExcessContainerAlert:
                    iconMap.Icon = '\uE819';
                    iconMap.OverrideTitle = AppResources.MalfunctionExcessContainerAlert;
                    break;

                default:
                    // Unknown types get the same character as the base StateIcon value below, plus
                    // the Unknown title.
                    iconMap.Icon = '\uE808';
                    iconMap.OverrideTitle = AppResources.Unknown;
                    break;
            }
            // Base state icon for an alarm that is neither assigned nor accepted.
            iconMap.StateIcon = '\uE808';
            if (assignments != null)
            {
                iconMap.StateIcon = '\uE82D';
            }
            // Checked after assignments, so acceptance wins when both are present; the two ifs do
            // not exclude each other.
            if (acceptedTimeUtc != null)
            {
                iconMap.StateIcon = '\uE80A';
            }
            // Runs last so that a call state replaces whatever the type chose. Any other state
            // value leaves the type's result untouched.
            if (status.HasValue)
            {
                switch (status.Value)
                {
                    case AlarmStateCodes.AlarmCall:
                        iconMap.Icon = '\uE809';
                        iconMap.OverrideTitle = AppResources.AlarmCall;
                        break;
                    case AlarmStateCodes.Present:
                        iconMap.Icon = '\uE804';
                        // Present is the only state that also replaces StateIcon, overriding the
                        // assigned or accepted icon set above.
                        iconMap.StateIcon = '\uE82F';
                        iconMap.OverrideTitle = AppResources.Present;
                        break;
                    case AlarmStateCodes.Assistance:
                        iconMap.Icon = '\uE803';
                        iconMap.OverrideTitle = AppResources.Assistance;
                        break;
                    case AlarmStateCodes.EmergencyCall:
                        iconMap.Icon = '\uE806';
                        iconMap.OverrideTitle = AppResources.EmergencyCall;
                        break;

                    default:
                        break;
                }
            }
            return iconMap;
        }

        /// <summary>
        /// The alarm is dereferenced directly, so it must not be null.
        /// </summary>
        public static AlarmIcons GetIcons(AlarmEntryDto alarm)
        {
            // Indicate if alarm is accepted (by any staff user) or currently assigned to staff member
            return GetIcons(alarm.TypeCode, alarm.AcceptedTimeUtc, alarm.StateCode, alarm.Assignments);
        }

        public static AlarmIcons GetHistoricIcons(HistoricEventItemDto historicEvent)
        {
            // Historic events supply only their event type. Icon and OverrideTitle therefore come
            // from the type switch alone, and StateIcon stays at its base value. historicEvent
            // must not be null.
            return GetIcons(historicEvent.EventType, null, null, null);
        }
    }
}
