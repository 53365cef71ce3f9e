/*
 * Process-wide holder of the current session's token, site and zone, the shared WebClient, and the
 * events that report project changes, rehashing and subscription expiry. Global and WebClient are
 * guarded by the static DataLock, and WebClient is rebuilt whenever the token's hostname changes.
 * Derived classes hook into rehashing through the protected On methods and ProjectSpecificRehash,
 * while the Signal methods let other code raise the change events with a null sender.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Reflection;
using Polly;
using Veltelio.UnityWebService.Client;
using System.Globalization;
using MobileAlarmCentral;
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;
using Polly.Wrap;

namespace Veltelio
{
    public class ProjectData
    {
        #region Fields

        private static readonly object DataLock = new object();
        private static ProjectData _data;
        private CancellationTokenSource _newProfileCancellationToken;
        private static WebClient _webClient;
        /// <summary>
        /// Fixed en-US culture used by MakeDateTimeFormat, independent of the machine's locale.
        /// </summary>
        private CultureInfo _culture = CultureInfo.CreateSpecificCulture("en-US");
        private DateTime DateNow;
        private readonly SemaphoreSlim _rehashSync = new SemaphoreSlim(1);
        private DateTime? _projectModifiedTimestamp;
        private static IConnectionStateRepository _logger;
        private bool _hasRehashedBefore;

        #endregion

        #region Properties

        /// <summary>
        /// Created lazily under DataLock on first read. Assigning replaces the instance, and a read
        /// after assigning null makes a fresh one.
        /// </summary>
        public static ProjectData Global
        {
            get
            {
                lock (DataLock)
                {
                    return _data ??= new ProjectData();
                }
            }
            set
            {
                lock (DataLock)
                {
                    _data = value;
                }
            }
        }

        public Token Token { get; set; }

        public bool DontReloadProjectOnRehash { get; set; }

        public bool HasToWaitForNewProfile { get; set; }

        public string SiteId { get; set; } = "self";

        public Guid? ProjectZoneId { get; set; }

        public static IConnectionStateRepository Logger
        {
            get => _logger;
            set => _logger = value;
        }

        /// <summary>
        /// Returns null while no token is set and no client was made, and with no token an existing
        /// client is returned unchanged. The getter reads Global inside the same lock, which works
        /// because lock is reentrant on one thread.
        /// </summary>
        public static WebClient WebClient
        {
            get
            {
                lock (DataLock)
                {
                    if (Global.Token != null)
                    {
                        if (_webClient == null || _webClient.IsHostChanged(Global.Token.Hostname))
                        {
                            WebClientDispose();
                            _webClient = new WebClient(Global.Token.Hostname, null, false, null, Logger);
                        }
                    }
                    return _webClient;
                }
            }
        }

        /// <summary>
        /// Pending requests are cancelled before disposal, and the field is cleared so the next
        /// WebClient read can build a new client.
        /// </summary>
        public static void WebClientDispose()
        {
            if (_webClient != null)
            {
                _webClient.CancelRequests();
                _webClient.Dispose();
                _webClient = null;
            }
        }

        #endregion

        #region Methods

        protected virtual async Task ProjectSpecificRehash()
        {
            await Task.Yield();
            return;
        }

        /// <summary>
        /// Waits secsToAwait seconds when positive, then cancels the profile token source if one is
        /// set; zero or a negative value skips the wait.
        /// </summary>
        public async Task NewProfileAsync(ControllerMessage message, int secsToAwait = 0)
        {
            if (secsToAwait > 0)
            {
                await Task.Delay(secsToAwait * 1000);
            }
            // Cancel profile operations
            _newProfileCancellationToken?.Cancel();
        }

        protected virtual void OnRehashing(ProjectModifiedEventArgs e)
        {
            Rehashing?.Invoke(this, e);
        }

        /// <summary>
        /// FirstRehashingCompleted fires once per instance, on the first completion and before
        /// RehashingCompleted. Later completions raise only RehashingCompleted.
        /// </summary>
        protected virtual void OnRehashingCompleted(ProjectModifiedEventArgs e)
        {
            if (!_hasRehashedBefore)
            {
                _hasRehashedBefore = true;
                FirstRehashingCompleted?.Invoke(this, e);
            }
            RehashingCompleted?.Invoke(this, e);
        }

        protected virtual void OnRehashingFailed(ProjectModifiedEventArgs e, Exception exception)
        {
            RehashingFailed?.Invoke(this, new RehashingFailedEventArgs(e, exception));
        }

        #endregion

        #region Event signalling
        /// <summary>
        /// Events raised here pass null as sender, unlike the On methods, which pass this instance.
        /// </summary>
        public void SignalProjectModified(ProjectModifiedEventArgs e)
        {
            ProjectModified?.Invoke(null, e);
        }

        public void SignalSubscriptionExpired(SubscriptionExpiredEventArgs e)
        {
            SubscriptionExpired?.Invoke(null, e);
        }

        /// <summary>
        /// Handlers run before the telemetry is written. Token must be set, because its ClientType
        /// names the component.
        /// </summary>
        public void SignalClientDeviceZoneModified(ZoneModifiedEventArgs e)
        {
            ClientDeviceZoneModified?.Invoke(null, e);
            Telemetry.Write(new Telemetry {
                TelemetryType = TelemetryType.Event,
                Title = "DeviceZoneModified",
                ComponentName = this.Token.ClientType,
                ApplicationVersion = Assembly.GetAssembly(GetType()).GetName().Version.ToString(),
                SeverityLevel = TraceSeverityLevel.Information,
                Properties = new Dictionary<string, string>()
                {
                    { "Zone Id", e.ZoneId.ToString() },
                    { "ModifiedtimeUtc", e.TimeStamp.ToString() },
                    { "ZoneChangeType", e.ZoneChangeType.ToString() },
                    { "Operation Id", e.OperationId}
                }
            });
        }

        public event ProjectModifiedEventHandler ProjectModified;
        public event ProjectModifiedEventHandler Rehashing;
        public event ProjectModifiedEventHandler RehashingCompleted;
        public event ProjectModifiedEventHandler FirstRehashingCompleted;
        public event EventHandler ClientDeviceConfigModified;
        public event ZoneModifiedEventHandler ClientDeviceZoneModified;
        public event SubscriptionExpiredEventHandler SubscriptionExpired;
        public event RehashingFailedEventHandler RehashingFailed;

        #endregion

        /// <summary>
        /// Picks the format by comparing with DateNow. A different year gives "HH:mm dd.MM.yyyy";
        /// the same year and the same day of the month gives "HH:mm"; the same year on another day
        /// gives "HH:mm dd.MM", with en-US formatting in each case. Null gives an empty string.
        /// </summary>
        public string MakeDateTimeFormat(DateTime? datetime)
        {
            if (!datetime.HasValue) return string.Empty;
            var DateFormat = "HH:mm dd.MM.yyyy";
            if (datetime.Value.Year == DateNow.Year)
            {
                DateFormat = datetime.Value.Day == DateNow.Day ? "HH:mm" : "HH:mm dd.MM";
            }
            return datetime?.ToString(DateFormat, _culture.DateTimeFormat);
        }
    }
}
