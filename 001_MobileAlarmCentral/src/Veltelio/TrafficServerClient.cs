/*
 * Connects to a traffic server as a ControllerClient, choosing its port list by client type. For
 * HealthCare clients it also sends a handshake built from the token. While the client is started,
 * a one-shot timer acts as a ping watchdog: every PingReply pushes its deadline out, and if no
 * reply arrives in time the connection is reported as broken. Outgoing telemetry and device-state
 * messages are serialized to JSON, Base64-encoded and written as single text commands. Incoming
 * alarms and events are raised through AlarmReceived and EventReceived, and the file also defines
 * the event argument and trigger data classes used around this client.
 */
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Text;

using Newtonsoft.Json;
using Veltelio.ControllerLogger;
using Veltelio.UnityWebService.Client;
using Veltelio.Util;
using System.Threading;

namespace Veltelio
{
    public class TrafficServerClient : ControllerClient, IControllerClient
    {
        /// <summary>
        /// Port list handed to the base class for non-HealthCare clients. HealthCare clients get
        /// _healthCarePorts, which is the same list without 81, 82 and 110.
        /// </summary>
        private static readonly int[] _ports = new[] { 3428, 81, 82, 110, 3429, 3430, 3431, 3432 };
        private static readonly int[] _healthCarePorts = new[] { 3428, 3429, 3430, 3431, 3432 };
        /// <summary>
        /// Shared encoding for the connection and for the Base64 payloads of written messages.
        /// </summary>
        internal static readonly Encoding _utf8 = Encoding.UTF8;

        /// <summary>
        /// One-shot watchdog that stays null until the first Start and is then reused across
        /// restarts.
        /// </summary>
        private Timer _pingTimeout;

        public int Port { get; protected set; }

        public Guid? ControllerId { get; protected set; }

        public DateTime? ControllerLicenseExpireTimeLocal { get; protected set; }

        public event EventReceivedEventHandler EventReceived;
        public event AlarmReceivedEventHandler AlarmReceived;

        /// <summary>
        /// Builds the HealthCare handshake as tagged fields: the client-type marker, token id,
        /// secret and host, plus a fixed feet value. The token must not be null, because its fields
        /// are read directly.
        /// </summary>
        protected static string BuildHeathCareHandshake(Token token)
        {
            // The handshake code is used by the client to authenticate/replace a client on the TrafficServer.
            string cryptoCode = token.Secret;

            return $"<dev>HEALTHCARE</dev>" + // Client type
                $"<tokenId>{token.Id}</tokenId><secret>{cryptoCode}</secret><host>{token.Hostname}</host>" +
                $"<feet>{16.ToInvariantString()}</feet>";
        }

        /// <summary>
        /// Builds the handshake variant that carries project and zone ids, with the WEB marker in
        /// place of HEALTHCARE.
        /// </summary>
        protected static string BuildTouchHandshake(Token token, Guid projectId, Guid zoneId)
        {
            string cryptoCode = token.Secret;

            return $"<tokenId>{token.Id}</tokenId><secret>{cryptoCode}</secret><host>{token.Hostname}</host>" +
                $"<projectId>{projectId.ToString()}</projectId><zoneId>{zoneId.ToString()}</zoneId><dev>WEB</dev>" +
                $"<feet>{16.ToInvariantString()}</feet>";
        }

        /// <summary>
        /// Raises AlarmReceived on the calling thread; when there are no subscribers, nothing
        /// happens.
        /// </summary>
        public virtual void OnAlarmReceived(GuidType guidType, Guid guid, AlarmTypeCodes alarmCode, AlarmStateCodes status)
        {
            AlarmReceived?.Invoke(this, new AlarmReceivedEventArgs(guidType, guid, alarmCode, status));
        }

        public virtual void OnEventReceived(DateTime timestamp, string subject, string text)
        {
            EventReceived?.Invoke(this, new EventReceivedEventArgs(timestamp, subject, text));
        }

        /// <summary>
        /// Each ping is a fixed prefix followed by the current PingGuid.
        /// </summary>
        protected override string GetPingMessage()
        {
            return "GIMME PONG " + PingGuid.ToString();
        }

        /// <summary>
        /// The timer is created only once, so calling Start again after Disconnect does not create
        /// a second timer. The PingReply handler is hooked on every start. Starting arms the timeout immediately.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            if (_pingTimeout == null)
            {
                // The callback reports a Ping Timeout! exception through OnConnectionProblem, with
                // zero delay, on a timer thread.
                _pingTimeout = new Timer(async state =>
                {
                    await OnConnectionProblem(TimeSpan.Zero, new Exception("Ping Timeout!"));
                });
            }
            // Removing the handler before adding it keeps exactly one ResetPingTimer subscription,
            // even when Start runs again.
            PingReply -= ResetPingTimer;
            PingReply += ResetPingTimer;
            ResetPingTimer(TimeSpan.Zero);
        }

        private void ResetPingTimer(TimeSpan latency)
        {
            // Arms the timer once, at 2.5 ping periods, with no repeat, and each reply moves the
            // deadline. With a 10-second PingPeriod, the timeout fires 25 seconds after the last
            // reply or the last start.
            _pingTimeout.Change(new TimeSpan((long) (PingPeriod.Ticks * 2.5)), Timeout.InfiniteTimeSpan);
        }

        public override void Disconnect()
        {
            base.Disconnect();
            // Change(-1, -1) disables the watchdog without disposing it, so a later Start can
            // re-arm the same timer. Unhooking the handler keeps late pongs from re-arming it.
            _pingTimeout?.Change(-1, -1);
            PingReply -= ResetPingTimer;
        }

        /// <summary>
        /// Queries a controller's firmware through a new WebClient built from the global token's
        /// host, passing that token and two fixed strings.
        /// </summary>
        public async Task<GetControllerFirmwareResponse> GetFirmwareAsync(string controllerIdentifier)
        {
            var webClient = new WebClient(ProjectData.Global.Token.Hostname, null, false, null, ProjectData.Logger);
            return await webClient.GetFirmwareAsync(ProjectData.Global.Token, controllerIdentifier, "spux","updatestatus");
        }

        /// <summary>
        /// Uses the same global token, which must be set before either lookup is called.
        /// </summary>
        public async Task<GetControllerDetailsResponse> GetControllerDetailsAsync(string controllerIdentifier)
        {
            var webClient = new WebClient(ProjectData.Global.Token.Hostname, null, false, null, ProjectData.Logger);
            return await webClient.GetControllerDetailsAsync(ProjectData.Global.Token, controllerIdentifier);
        }

        /// <summary>
        /// The port list follows clientType. Only HealthCare sets a handshake, so the token is read
        /// only in that case and may be null otherwise.
        /// </summary>
        public TrafficServerClient(string trafficServerHostAddress, bool useTls = true, 
            ClientType clientType = ClientType.Veltelio, Token token = null, Guid? zoneId = null,
            IControllerLogger controllerLogger = null, IMessageParser messageParser = null)
                : base(trafficServerHostAddress, GetPorts(clientType),  _utf8, useTls, controllerLogger, messageParser)
        {
            SendHeaders = true;
            if (clientType == ClientType.HealthCare)
            {
                Handshake = BuildHeathCareHandshake(token);
            }

            // Registers WriteTelemetry as the Telemetry channel, so telemetry goes out over this
            // connection.
            Telemetry.SetChannel(WriteTelemetry);
        }

        /// <summary>
        /// Connects as a HealthCare client and installs the parser chain Pocket, then basic traffic,
        /// then basic controller, so alarm, nudge and DB:EVENT messages raise their events and PONG
        /// replies keep the ping timeout from firing.
        /// </summary>
        public TrafficServerClient(string trafficServerHostAddress, bool tlsEnabled, bool ignoreSslPolicyErrors, Token token)
                : this(trafficServerHostAddress, tlsEnabled, ClientType.HealthCare, token, null, null,
                    new PocketTrafficMessageParser { BaseMessageParser = new BasicControllerMessageParser() })
        {
            // Applied after the chained constructor, which has no parameter for it.
            IgnoreSslPolicyErrors = ignoreSslPolicyErrors;
        }

        private static int[] GetPorts(ClientType clientType)
        {
            if (clientType == ClientType.HealthCare)
            {
                return _healthCarePorts;
            }

            return _ports;
        }

        /// <summary>
        /// Adds the device's UTC time and local IP to the properties, then writes telemetry
        /// followed by the Base64 of the UTF-8 JSON. Dictionary.Add throws if either key is already
        /// present, so the same Telemetry object cannot be written twice through here.
        /// </summary>
        public void WriteTelemetry(Telemetry telemetry)
        {
            if (telemetry.Properties == null)
                telemetry.Properties = new Dictionary<string, string>();

            telemetry.Properties.Add("Device time utc", DateTime.UtcNow.ToString());
            telemetry.Properties.Add("Local Ip Address", IpHelper.GetLocalIpAddress());

            WriteMessage("telemetry " + Convert.ToBase64String(_utf8.GetBytes(JsonConvert.SerializeObject(telemetry))));
        }

        public async Task WriteDeviceStateChangedAsync(Guid deviceId, int? batteryLevel, int? signalStrength, Guid? zoneId = null, Position position = null)
        {
            // Yielding first makes the method return to its caller before the serialization and
            // the write happen.
            await Task.Yield();
#pragma warning disable 4014
            // The write is not awaited, which is why warning CS4014 is suppressed. The payload
            // nests zoneId and position under a single position object.
            WriteMessage("device_state_changed " + Convert.ToBase64String(_utf8.GetBytes(JsonConvert.SerializeObject(new { deviceId, time = DateTime.UtcNow, batteryLevel, signalStrength, position = new { zoneId, position } }))));
#pragma warning restore 4014
        }

        public class Position
        {
            public double? X { get; }
            public double? Y { get; }
            public double? Z { get; }

            public Position(double? x, double? y, double? z)
            {
                X = x;
                Y = y;
                Z = z;
            }
        }
    }

    /// <summary>
    /// Payload for AlarmReceived. The setters are protected, so outside code sees values fixed at
    /// construction.
    /// </summary>
    public class AlarmReceivedEventArgs
    {
        public AlarmReceivedEventArgs(GuidType guidType, Guid guid, AlarmTypeCodes alarmCode, AlarmStateCodes status)
        {
            GuidType = guidType;
            Guid = guid;
            AlarmCode = alarmCode;
            Status = status;
        }

        public GuidType GuidType { get; protected set; }

        public Guid Guid { get; protected set; }

        public AlarmTypeCodes AlarmCode { get; protected set; }

        public AlarmStateCodes Status { get; protected set; }
    }

    public class BaseEventArgs : EventArgs
    {
        public string OperationId { get; protected set; }

        public BaseEventArgs(string operationId)
        {
            OperationId = operationId;
        }
    }

    /// <summary>
    /// Pairs the ProjectModifiedEventArgs being handled with the exception that occurred.
    /// </summary>
    public class RehashingFailedEventArgs : EventArgs
    {
        public ProjectModifiedEventArgs ProjectModifiedEventArgs { get; protected set; }

        public Exception Exception { get; protected set; }

        public RehashingFailedEventArgs(ProjectModifiedEventArgs e, Exception exception)
        {
            ProjectModifiedEventArgs = e;
            Exception = exception;
        }
    }

    public class ZoneModifiedEventArgs : BaseEventArgs
    {
        public Guid ZoneId { get; protected set; }

        public int ZoneChangeType { get; protected set; }

        public DateTime TimeStamp { get; protected set; }

        public ZoneModifiedEventArgs(Guid zoneId, int zoneChangeType, DateTime timeStamp, string operationId = null) : base(operationId)
        {
            ZoneId = zoneId;
            ZoneChangeType = zoneChangeType;
            TimeStamp = timeStamp;
        }
    }

    public class ProjectModifiedEventArgs : BaseEventArgs
    {
        public DateTime PreviousTimestamp { get; protected set; }

        public ProjectModifiedEventArgs(DateTime previousTimestamp, string operationId = null) : base(operationId)
        {
            PreviousTimestamp = previousTimestamp;
        }
    }

    public class EventReceivedEventArgs
    {
        public EventReceivedEventArgs(DateTime timestamp, string subject, string text)
        {
            Timestamp = timestamp;
            Subject = subject;
            Text = text;
        }

        public DateTime Timestamp { get; protected set; }

        public string Subject { get; protected set; }

        public string Text { get; protected set; }
    }

    /// <summary>
    /// Trigger details for an alarm. The numeric and id fields are nullable, so any of them may be
    /// absent.
    /// </summary>
    public class TriggerAlarmData
    {
        public double? TriggerValue { get; set; }
        
        public Guid? TriggerZoneId { get; set; }
        
        public string TriggerZoneName { get; set; }
        
        public TriggerAlarmDataGpsCoordinates TriggerPosition { get; set; }
        
        public Guid? TriggerDeviceId { get; set; }
        
        public EventResponibility EventResponsibility { get; set; }

        public Guid? EventIdProposal { get; set; }
    }

    public class TriggerAlarmDataGpsCoordinates
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
