/*
 * Event data for a zone change: the zone id, an integer change type and a timestamp, with an
 * optional operation id that defaults to null.
 */
using System;

namespace Veltelio
{
    public class ZoneModifiedEventArgs : BaseEventArgs
    {
        public ZoneModifiedEventArgs(Guid zoneId, int zoneChangeType, DateTime timeStamp, string operationId = null) : base(operationId)
        {
            ZoneId = zoneId;
            ZoneChangeType = zoneChangeType;
            TimeStamp = timeStamp;
        }

        public Guid ZoneId { get; protected set; }
        public int ZoneChangeType { get; protected set; }
        public DateTime TimeStamp { get; protected set; }
    }
}
