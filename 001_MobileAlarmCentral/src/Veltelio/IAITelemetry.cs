using System;
using System.Collections.Generic;

namespace Veltelio
{
    /// <summary>
    /// Sink for events, exceptions and traces, each tagged with an operation id.
    /// </summary>
    internal interface IAITelemetry
    {
        void TrackEvent(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> metrics = null, string operationId = null);

        void TrackException(Exception exceptionTelemetry, Dictionary<string, string> properties, Dictionary<string, double> metrics, string operationId);

        void TrackTrace(string message, Dictionary<string, string> properties, string operationId);
    }
}
