/*
 * Alarm kinds: a refrigerator kind and several patient signal states, numbered one to six, with
 * Unknown at zero.
 */
using System;

namespace Veltelio
{
    [Flags]
    public enum AlarmType
    {
        Unknown = 0,
        Refrigirator = 1,
        PatientSignalAlarmState = 2,
        PatientSignalAlarmPresent = 3,
        PatientSignalAlarmNormal = 4,
        PatientSignalAlarmEmergency = 5,
        PatientSignalAlarmAssistance = 6
    }
}
