/*
 * A process-wide IAITelemetry whose tracking methods return at once without recording anything.
 * Instance ignores its component, key and version arguments and always hands back the one static
 * object created when the type is first used.
 */
using System;
using System.Collections.Generic;

namespace Veltelio
{
    internal sealed class AITelemetry : IAITelemetry
    {
        private static AITelemetry _instance = new AITelemetry();

        internal static AITelemetry Instance(string componentName = null, string instrumentationKey = null, string appVersion = null)
        {
            return _instance;
        }

        public void TrackEvent(string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> metrics = null, string operationId = null)
        {
        }

        public void TrackException(Exception exceptionTelemetry, Dictionary<string, string> properties, Dictionary<string, double> metrics, string operationId)
        {
        }

        public void TrackTrace(string message, Dictionary<string, string> properties, string operationId)
        {
        }
    }
}
