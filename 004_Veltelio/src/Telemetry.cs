/*
 * Holds one telemetry record, plus a single static channel. Write hands a record to whatever
 * sender SetChannel installed last, and drops it when none is set. TrafficServerClient installs
 * its WriteTelemetry as that sender.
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
            // The version comes from the assembly of the runtime type, so a subclass in another
            // assembly reports that assembly's version.
            ApplicationVersion = GetType().GetTypeInfo().Assembly.GetName().Version.ToString();
        }

        public Telemetry(string title, Token token, TelemetryType type = TelemetryType.Event, TraceSeverityLevel severityLevel = TraceSeverityLevel.Information)
        {
            this.TelemetryType = type;
            Title = title;
            // token must not be null; its ClientType becomes the component name.
            this.ComponentName = token.ClientType;
            ApplicationVersion = GetType().GetTypeInfo().Assembly.GetName().Version.ToString();
            SeverityLevel = severityLevel;
        }

        public static void Write(Telemetry t)
        {
            _sender?.Invoke(t);
        }

        public delegate void TelemetrySender(Telemetry t);
        /// <summary>
        /// Shared by all instances; each SetChannel call replaces the previous sender.
        /// </summary>
        private static TelemetrySender _sender;
        public static void SetChannel(TelemetrySender sender)
        {
            _sender = sender;
        }
    }
}
