/*
 * Plain data holders: DeviceConfig pairs a SipDevice with a TelemetryConfig, and both of those
 * receive every value through their constructors while keeping public setters, so values can be
 * changed afterwards.
 */
namespace Veltelio
{
    /// <summary>
    /// No constructor sets these properties, so both stay null until assigned.
    /// </summary>
    public class DeviceConfig
    {
        public SipDevice SipDevice { get; set; }
        public TelemetryConfig TelemetryConfig { get; set; }
    }

    public sealed class TelemetryConfig
    {
        /// <summary>
        /// Both arguments are stored as given, with no null or format checks.
        /// </summary>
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
        /// Callers that omit transport get SipTransport.Udp; the port is kept as a string exactly
        /// as passed, without parsing or range checks.
        /// </summary>
        public SipDevice(string deviceName, string deviceSecret,
                  string sipServerHost, string sipServerPort,
                  Veltelio.UnityWebService.Client.SipTransport transport = Veltelio.UnityWebService.Client.SipTransport.Udp)
        {
            DeviceName = deviceName;
            DeviceSecret = deviceSecret;
            SipServerHost = sipServerHost;
            SipServerPort = sipServerPort;
            Transport = transport;
        }

        /// <summary>
        /// A unique name for your device in your veltelio account
        /// </summary>
        public string DeviceName { get; set; }
        /// The secret for your device
        public string DeviceSecret { get; set; }
        /// The SIP server host
        public string SipServerHost { get; set; }
        /// The SIP server port
        public string SipServerPort { get; set; }

        public Veltelio.UnityWebService.Client.SipTransport Transport { get; set; }
    }
}
