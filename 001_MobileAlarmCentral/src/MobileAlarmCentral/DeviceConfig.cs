/*
 * Holds the settings objects that DeviceConfig groups together. No field is validated, so null or
 * empty strings pass through unchanged.
 */
using Veltelio.UnityWebService.VeltelioPocketClient;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Top Model for passing an instalation of a client.
    /// In this case it is SIP + Telemetry.
    /// </summary>
    public class DeviceConfig
    {
        public SipDevice SipDevice { get; set; }
        public TelemetryConfig TelemetryConfig { get; set; }
    }

    /// <summary>
    /// Sealed and without a parameterless constructor, so instances must be built with both values.
    /// </summary>
    public sealed class TelemetryConfig
    {
        public TelemetryConfig(string componentName, string instrumentationKey)
        {
            ComponentName = componentName;
            InstrumentationKey = instrumentationKey;
        }

        public string ComponentName { get; set; }
        public string InstrumentationKey { get; set; }
    }

    public sealed class SipDevice
    {
        /// <summary>
        /// Transport defaults to UDP when the caller omits it; every other argument is stored as
        /// given.
        /// </summary>
        public SipDevice(string deviceName, string deviceSecret, string sipServerHost, 
                          string sipServerPort, SipTransport transport = SipTransport.Udp)
        {
            DeviceName = deviceName;
            DeviceSecret = deviceSecret;
            SipServerHost = sipServerHost;
            SipServerPort = sipServerPort;
            Transport = transport;
        }

        public string DeviceName { get; set; }
        public string DeviceSecret { get; set; }

        public string SipServerHost { get; set; }

        /// <summary>
        /// The port is kept as a string, so any numeric check or parsing is left to the code that
        /// consumes it.
        /// </summary>
        public string SipServerPort { get; set; }

        public SipTransport Transport { get; set; }
    }
}
