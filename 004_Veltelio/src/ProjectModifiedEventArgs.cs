/*
 * Event data giving the project's previous timestamp, with an optional operation id that defaults
 * to null.
 */
using System;

namespace Veltelio
{
    public class ProjectModifiedEventArgs : BaseEventArgs
    {
        public ProjectModifiedEventArgs(DateTime previousTimestamp, string operationId = null)
            : base(operationId)
        {
            PreviousTimestamp = previousTimestamp;
        }

        public DateTime PreviousTimestamp { get; protected set; }
    }
}
