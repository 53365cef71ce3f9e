/*
 * Telemetry record kinds, plus trace severity levels ordered from Verbose up to Critical.
 */
namespace Veltelio
{
    public enum TelemetryType
    {
        Request,
        Event,
        Trace,
        Dependency
    }

    public enum TraceSeverityLevel
    {
        Verbose,
        Information,
        Warning,
        Error,
        Critical
    }
}
