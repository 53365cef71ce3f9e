/*
 * Carries why a controller connection ended, with an optional exception, the time the controller
 * went offline, a failure text and a hostname to go to. Values are fixed in the constructor, and
 * the protected setters let only derived classes change them.
 */
using System;

namespace Veltelio
{
    public class ControllerClientDisconnectedEventArgs
    {
        public ControllerClientDisconnectedEventArgs(ControllerClientDisconnectedReason reason, Exception exception = null,
            DateTime? controllerWentOfflineTime = null, string failedReason = null, string goToHostname = null)
        {
            Reason = reason;
            Exception = exception;
            ControllerWentOfflineTime = controllerWentOfflineTime;
            FailedReason = failedReason;
            GoToHostname = goToHostname;
        }

        public ControllerClientDisconnectedReason Reason { get; protected set; }
        public Exception Exception { get; protected set; }
        public DateTime? ControllerWentOfflineTime { get; protected set; }
        public string FailedReason { get; protected set; }
        public string GoToHostname { get; protected set; }
    }
}
