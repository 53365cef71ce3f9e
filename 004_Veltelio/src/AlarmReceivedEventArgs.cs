/*
 * Carries one alarm notice. TrafficServerClient.OnAlarmReceived raises it after
 * PocketTrafficMessageParser has decoded an "ALARM" line into these four values.
 */
using TrafficServerClientLib.TrafficServer.UnityEnums;

using System;

namespace Veltelio
{
    public class AlarmReceivedEventArgs
    {
        public AlarmReceivedEventArgs(GuidType guidType, Guid guid, AlarmTypeCodes alarmCode, AlarmStateCodes status)
        {
            GuidType = guidType;
            Guid = guid;
            AlarmCode = alarmCode;
            Status = status;
        }

        /// <summary>
        /// Protected setters leave the values fixed after construction, except from a subclass.
        /// </summary>
        public GuidType GuidType { get; protected set; }
        public Guid Guid { get; protected set; }
        public AlarmTypeCodes AlarmCode { get; protected set; }
        public AlarmStateCodes Status { get; protected set; }
    }
}
