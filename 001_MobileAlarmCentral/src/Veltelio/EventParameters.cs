/*
 * Holds the settings of an alarm event for a zone and optionally one device, including its
 * activation delay and the weekly time windows in which it applies. TimerParameters describes one
 * window with days, an included start and an excluded end, plus the zones and device sets it
 * covers.
 */
using System;
using System.Collections.Generic;
using Veltelio.UnityWebService.Client;

namespace Veltelio
{
    public class EventParameters
    {
        public EventParameters(Guid? deviceId, Guid zoneId, bool enabled, AlarmTypeCodes alarmType, TimeSpan activationDelay, IEnumerable<TimerParameters> timerParameters)
        {
            DeviceId = deviceId;
            ZoneId = zoneId;
            Enabled = enabled;
            AlarmType = alarmType;
            ActivationDelay = activationDelay;
            TimerParameters = timerParameters;
        }

        public Guid? DeviceId { get; set; }
        public Guid ZoneId { get; set; }
        public bool Enabled { get; set; }
        public AlarmTypeCodes AlarmType { get; set; }
        public TimeSpan ActivationDelay { get; set; }
        public IEnumerable<TimerParameters> TimerParameters { get; set; }
    }

    public struct TimerParameters
    {
        public TimerParameters(WeekDays days, TimeSpan fromInclusive, TimeSpan toNotInclusive, IEnumerable<Guid> zones, List<Guid>[] deviceSets) : this()
        {
            Days = days;
            FromInclusive = fromInclusive;
            ToNotInclusive = toNotInclusive;
            Zones = zones;
            DeviceSets = deviceSets;

            // An end given as the last second of an hour becomes the next full hour, so the
            // excluded end still covers that second. For example, 23:59:59 becomes 24 hours and
            // 10:59:59 becomes 11:00:00.
            if (toNotInclusive.Minutes == 59 && toNotInclusive.Seconds == 59)
                ToNotInclusive = ToNotInclusive.Add(TimeSpan.FromSeconds(1));
        }

        public WeekDays Days { get; set; }
        public TimeSpan FromInclusive { get; set; }
        public TimeSpan ToNotInclusive { get; set; }
        public IEnumerable<Guid> Zones { get; set; }
        public List<Guid>[] DeviceSets { get; set; }
    }
}
