/*
 * A controller client for the traffic server. It turns on SendHeaders, builds a health-care login
 * handshake from a Token, and raises EventReceived and AlarmReceived when the traffic parsers call
 * back into it. Construction also points the process-wide Telemetry channel at this client, so
 * later Telemetry.Write calls are sent as Base64 JSON lines over its connection.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Veltelio.Util;
using TrafficServerClientLib.TrafficServer.UnityEnums;

namespace Veltelio
{
    public class TrafficServerClient : ControllerClient, IControllerClient
    {
        private readonly static int[] _ports = new [] { 3430 };
        private readonly static int[] _healthCarePorts = new[] { 3430 };

        /// <summary>
        /// For HealthCare clients, token must not be null, since the handshake reads its fields.
        /// The base receives the port list for clientType and UTF-8 encoding.
        /// </summary>
        public TrafficServerClient(string trafficServerHostAddress, bool useTls = true, ClientType clientType = ClientType.HealthCare, Token token = null, Guid? zoneId = null, 
            IControllerLogger controllerLogger = null, IMessageParser messageParser = null)
            : base(trafficServerHostAddress, GetPorts(clientType), _utf8, useTls, controllerLogger, messageParser)
        {
            SendHeaders = true;

            if (clientType == ClientType.HealthCare)
            {
                // Other client types keep the Handshake the base class sets.
                Handshake = BuildHeathCareHandshake(token);
            }
    
            // The static channel is replaced on every construction, so with several clients,
            // telemetry goes through the one built last.
            Telemetry.SetChannel(WriteTelemetry);
        }

        public int Port { get; protected set; }
        public Guid? ControllerId { get; protected set; }
        public DateTime? ControllerLicenseExpireTimeLocal { get; protected set; }

        internal static readonly Encoding _utf8 = Encoding.UTF8;

        public event EventReceivedEventHandler EventReceived;
        public event AlarmReceivedEventHandler AlarmReceived;

        protected static string BuildHeathCareHandshake(Token token)
        {
            var secret = token.Secret;
            var host = token.Hostname;

            // Produces tag-delimited text with the device kind, token id, secret and host, plus a
            // feet value written with the invariant culture.
            return $"<dev>HEALTHCARE</dev><tokenId>{token.Id}</tokenId><secret>{secret}</secret><host>{host}</host>" + 
                "<feet>" + 16.ToInvariantString() + "</feet>";
        }

        protected static string BuildTouchHandshake(Token token, Guid projectId, Guid zoneId)
        {
            var secret = token.Secret;
            
            // Same layout as the health-care form, but adds project and zone ids and a WEB device
            // tag.
            return $"<tokenId>{token.Id}</tokenId><secret>{secret}</secret><host>{token.Hostname}</host>" + 
                $"<projectId>{projectId.ToString()}</projectId><zoneId>{zoneId.ToString()}</zoneId><dev>WEB</dev><feet>" + 
                16.ToInvariantString() + "</feet>";
        }

        public void WriteTelemetry(Telemetry telemetry)
        {
            if (telemetry.Properties == null)
            {
                telemetry.Properties = new System.Collections.Generic.Dictionary<string, string>();
            }

            // DateTime.ToString here uses the current culture, so the format of this value varies
            // by machine.
            telemetry.Properties.Add("Device time utc", DateTime.UtcNow.ToString());
            telemetry.Properties.Add("Local Ip Address", IpHelper.GetLocalIpAddress());

            // Base64 of the UTF-8 JSON keeps the payload free of spaces and line breaks, so it
            // travels as a single "telemetry" line.
            this.WriteMessage("telemetry " + Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(telemetry))));
        }

        public virtual void OnEventReceived(DateTime timestamp, string subject, string text)
        {
            // Does nothing when no handler is subscribed.
            EventReceived?.Invoke(this, new EventReceivedEventArgs(timestamp, subject, text));
        }

        public virtual void OnAlarmReceived(GuidType guidType, Guid guid, AlarmTypeCodes alarmCode, AlarmStateCodes status)
        {
            AlarmReceived?.Invoke(this, new AlarmReceivedEventArgs(guidType, guid, alarmCode, status));
        }

        /// <summary>
        /// HealthCare clients get _healthCarePorts; every other type gets _ports.
        /// </summary>
        private static int[] GetPorts(ClientType clientType)
        {
            if (clientType == ClientType.HealthCare)
            {
                return _healthCarePorts;
            }

            return _ports;
        }
    }
}
