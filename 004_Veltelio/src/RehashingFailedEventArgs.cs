/*
 * Event data pairing a ProjectModifiedEventArgs with an Exception; both are stored as given, nulls
 * included.
 */
using System;

namespace Veltelio
{
    public class RehashingFailedEventArgs : EventArgs
    {
        public RehashingFailedEventArgs(ProjectModifiedEventArgs e, Exception exception)
        {
            this.ProjectModifiedEventArgs = e;
            this.Exception = exception;
        }

        public ProjectModifiedEventArgs ProjectModifiedEventArgs { get; protected set; }
        public Exception Exception { get; protected set; }
    }
}
