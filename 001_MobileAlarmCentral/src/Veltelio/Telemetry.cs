/*
 * Telemetry record with a process-wide static sink. SetChannel installs one delegate, replacing
 * any earlier one, and Write hands records to it, doing nothing until a channel is set. Both
 * constructors stamp ApplicationVersion from the assembly of the instance's runtime type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Veltelio
{
    public class Telemetry
    {
        public TelemetryType TelemetryType { get; set; }
        public string Title { get; set; }
        public string ComponentName { get; set; }
        public string ApplicationVersion { get; set; }
        public double? Duration { get; set; }
        public TraceSeverityLevel? SeverityLevel { get; set; }
        public string DependencyKind { get; set; }
        public string TraceDetails { get; set; }
        public IDictionary<string, string> Properties { get; set; }
        public IDictionary<string, double> Metrics { get; set; }

        public Telemetry()
        {
            ApplicationVersion = GetType().GetTypeInfo().Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// ComponentName comes from token.ClientType. Duration, Properties and Metrics are left
        /// unset.
        /// </summary>
        public Telemetry(string title, Token token, TelemetryType type = TelemetryType.Event, TraceSeverityLevel severityLevel = TraceSeverityLevel.Information)
        {
            TelemetryType = type;
            Title = title;
            ComponentName = token.ClientType;
            ApplicationVersion = GetType().GetTypeInfo().Assembly.GetName().Version.ToString();
            SeverityLevel = severityLevel;
        }

        public delegate void TelemetrySender(Telemetry t);
        private static TelemetrySender _sender;

        public static void Write(Telemetry t)
        {
            _sender?.Invoke(t);
        }

        public static void SetChannel(TelemetrySender sender)
        {
            _sender = sender;
        }
    }
}
