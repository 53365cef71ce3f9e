using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Veltelio;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The signed-in user's alarm client (App.Client). Every call goes to the server named by the
    /// token, authorised with that token, through a WebClient made for the call. It keeps the set of
    /// active alarms and alerts it has seen and reports changes to it through AlarmOrAlertUpdated
    /// and AlarmOrAlertRemoved.
    /// </summary>
    public class HealthcareClient
    {
        /// <summary>
        /// Below this share of the maximum media volume an alarm sound may not be heard; the alarm
        /// screen uses the same level for its icon.
        /// </summary>
        private const decimal LowSoundLevel = 0.3m;

        /// <summary>
        /// The push service the diagnostics screen tests for reachability.
        /// </summary>
        private const string FcmUrl = "https://fcm.googleapis.com/fcm/send";

        private static readonly TimeSpan SynchronizeInterval = TimeSpan.FromSeconds(10);
        private static readonly TimeSpan ServerTestInterval = TimeSpan.FromSeconds(10);
        private static readonly TimeSpan ReportStatusInterval = TimeSpan.FromMinutes(10);

        private readonly Token _token;
        private readonly string _phone;

        /// <summary>
        /// One synchronisation at a time, so two of them cannot both report the same alarm as new.
        /// </summary>
        private readonly SemaphoreSlim _synchronizeSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// The active alarms and alerts of the last synchronisation, with their JSON to tell a
        /// changed one from an unchanged one.
        /// </summary>
        private Dictionary<Guid, (HealthcareAlarmOrAlert AlarmOrAlert, string Json)> _knownAlarmsAndAlerts = new Dictionary<Guid, (HealthcareAlarmOrAlert, string)>();
        private bool _isSynchronized;

        /// <summary>
        /// Alarms this user has deactivated while they are still active on the server.
        /// </summary>
        private readonly HashSet<Guid> _deactivatedByUser = new HashSet<Guid>();

        private readonly object _subscribeLock = new object();
        private bool _isSubscribed;

        private bool? _isSoundLevelLow;

        /// <summary>
        /// Set while the app is in the background; the alarm list is then not polled.
        /// </summary>
        public static bool IsSleeping { get; set; }

        /// <summary>
        /// The result of the latest TCP test of the server (HealthcareService).
        /// </summary>
        public static bool IsConnected { get; set; } = true;

        /// <summary>
        /// Failed TCP tests since the last successful one (HealthcareService).
        /// </summary>
        public static int TcpFailCounter { get; set; }

        public bool ReceiveAlarmsFromMultipleLocations { get; }

        /// <summary>
        /// An alarm or alert is new (HealthcareAlarmOrAlertCreatedEventArgs) or has changed.
        /// </summary>
        public event EventHandler<HealthcareAlarmOrAlertEventArgs> AlarmOrAlertUpdated;

        /// <summary>
        /// An alarm or alert is no longer active.
        /// </summary>
        public event EventHandler<HealthcareAlarmOrAlertEventArgs> AlarmOrAlertRemoved;

        /// <summary>
        /// The media volume has gone below or back above the level at which alarms are heard.
        /// </summary>
        public event EventHandler<SoundLevelChangedEventArgs> SoundLevelChanged;

        /// <summary>
        /// A device has been taken off this user; the argument is the device id.
        /// </summary>
        public event EventHandler<Guid> DeviceDetached;

        /// <summary>
        /// The server has become reachable again, or has failed its third test in a row.
        /// </summary>
        public event Action<bool> TcpConnected;

        public HealthcareClient(Token token, bool receiveAlarmsFromMultipleLocations, string phone)
        {
            _token = token;
            ReceiveAlarmsFromMultipleLocations = receiveAlarmsFromMultipleLocations;
            _phone = phone;
        }

        #region Web client

        /// <summary>
        /// A web client authorised with this client's token. A given HttpClient is used as it is
        /// and stays the caller's to dispose; disposing the web client disposes one made here.
        /// </summary>
        public WebClient GetWebClient(HttpClient httpClient = null)
        {
            return new WebClient(_token.Hostname, CreateHttpClient(httpClient), false, null, ProjectData.Logger);
        }

        /// <summary>
        /// The token's authorisation and, when given, the operation id go with every request.
        /// </summary>
        private IVeltelioHttpClient CreateHttpClient(HttpClient httpClient = null, string operationId = null)
        {
            var veltelioHttpClient = new VeltelioHttpClient(false, new TokenAuthentication(_token.Id, _token.Secret), null, httpClient);
            if (!string.IsNullOrEmpty(operationId))
                veltelioHttpClient.DefaultRequestHeaders.Add("X-OperationId", operationId);
            return veltelioHttpClient;
        }

        /// <summary>
        /// The base URL the generated clients are made with for calls no App* client wraps.
        /// </summary>
        private string ApiBaseUrl => "https://" + _token.Hostname + "/api";

        #endregion

        #region Alarms and alerts

        /// <summary>
        /// Starts the platform's background service and push registration, and keeps the alarm
        /// list up to date while this is the app's client. A second call starts nothing new.
        /// </summary>
        public void Subscribe()
        {
            try
            {
                Utils.NativeService?.StartService();
                Utils.NativeService?.InitPushNotifications();
                // Registers this phone on the SIP server when the server's configuration has SIP.
                Utils.SipService?.StartReconnectSip();
            }
            catch (Exception ex)
            {
                BackLog.AddBackLogDebug($"{nameof(HealthcareClient)}.{nameof(Subscribe)}: {ex.Message}");
            }

            lock (_subscribeLock)
            {
                if (_isSubscribed)
                    return;
                _isSubscribed = true;
            }

            Task.Run(SynchronizePeriodicallyAsync);
        }

        /// <summary>
        /// Ends once another client, or none, has become App.Client (log-off or a new login).
        /// </summary>
        private async Task SynchronizePeriodicallyAsync()
        {
            while (App.Client == this)
            {
                await Task.Delay(SynchronizeInterval).ConfigureAwait(false);

                if (IsSleeping || App.Client != this)
                    continue;

                try
                {
                    await SynchronizeAsync(false).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    BackLog.AddBackLogDebug($"{nameof(HealthcareClient)}.{nameof(SynchronizePeriodicallyAsync)}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Fetches the active alarms and alerts. Each one is reported through AlarmOrAlertUpdated,
        /// a new one with HealthcareAlarmOrAlertCreatedEventArgs, so a screen that has just
        /// subscribed receives the current list; the ones that are gone are reported through
        /// AlarmOrAlertRemoved.
        /// </summary>
        public Task SynchronizeExistingAlarmsAndAlertsAsync()
        {
            return SynchronizeAsync(true);
        }

        /// <summary>
        /// With isReportingUnchanged false only new and changed alarms are reported. Alarms found at
        /// the first synchronisation are flagged IsPossiblyOld. The events are raised after the
        /// known set has been updated, on the calling thread.
        /// </summary>
        private async Task SynchronizeAsync(bool isReportingUnchanged)
        {
            var updated = new List<HealthcareAlarmOrAlertEventArgs>();
            var removed = new List<HealthcareAlarmOrAlertEventArgs>();

            await _synchronizeSemaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                GetActiveAlarmsResponse response;
                using (var webClient = GetWebClient())
                {
                    response = await webClient.AppEventsClient.GetActiveEventsAsync("alarms,alerts", CancellationToken.None).ConfigureAwait(false);
                }

                var alarmsAndAlerts = (response?.Alarms ?? new List<AlarmEntryDto>()).Select(a => new HealthcareAlarmOrAlert(a, false))
                    .Concat((response?.Alerts ?? new List<AlarmEntryDto>()).Select(a => new HealthcareAlarmOrAlert(a, true)))
                    .Select(a => (AlarmOrAlert: a, Json: a.AlarmOrAlert.ToJson()))
                    .ToList();

                var current = new Dictionary<Guid, (HealthcareAlarmOrAlert AlarmOrAlert, string Json)>();
                foreach (var entry in alarmsAndAlerts)
                    current[entry.AlarmOrAlert.AlarmOrAlert.Id] = entry;

                // In the server's order, oldest first; the alarm screen puts each new row on
                // top, so the newest ends up there.
                foreach (var entry in alarmsAndAlerts)
                {
                    var id = entry.AlarmOrAlert.AlarmOrAlert.Id;
                    if (!_knownAlarmsAndAlerts.TryGetValue(id, out var known))
                        updated.Add(new HealthcareAlarmOrAlertCreatedEventArgs(entry.AlarmOrAlert, !_isSynchronized));
                    else if (isReportingUnchanged || known.Json != entry.Json || known.AlarmOrAlert.IsAlert != entry.AlarmOrAlert.IsAlert)
                        updated.Add(new HealthcareAlarmOrAlertEventArgs(entry.AlarmOrAlert));
                }

                foreach (var known in _knownAlarmsAndAlerts.Where(k => !current.ContainsKey(k.Key)))
                    removed.Add(new HealthcareAlarmOrAlertEventArgs(known.Value.AlarmOrAlert));

                _knownAlarmsAndAlerts = current;
                _isSynchronized = true;

                lock (_deactivatedByUser)
                    _deactivatedByUser.RemoveWhere(id => !current.ContainsKey(id));
            }
            finally
            {
                _synchronizeSemaphore.Release();
            }

            foreach (var args in removed)
                AlarmOrAlertRemoved?.Invoke(this, args);
            foreach (var args in updated)
                AlarmOrAlertUpdated?.Invoke(this, args);
        }

        /// <summary>
        /// Accepts the alarm for this user, or rejects it when accepted is false.
        /// </summary>
        public async Task AcceptAlarmAsync(AlarmEntryDto alarm, bool accepted)
        {
            using (var httpClient = CreateHttpClient())
            {
                await new EventsClient(ApiBaseUrl, httpClient).UpdateAlarmAcceptedAsync(alarm.Id, new UpdateAlarmAcceptedRequest { Accepted = accepted }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sets the alarm's state. A deactivation is remembered until the alarm is no longer
        /// active, for IsAlarmUserDeactivatedByUser.
        /// </summary>
        public async Task UpdateEventAsync(AlarmEntryDto alarm, AlarmStateCodes stateCode, string comment, EventOpenReason? openReason = null, EventCloseSolution? closeSolution = null)
        {
            var request = new UpdateEventRequest
            {
                StateCode = stateCode,
                Comment = comment,
                OpenReason = openReason,
                CloseSolution = closeSolution
            };

            using (var httpClient = CreateHttpClient())
            {
                await new EventsClient(ApiBaseUrl, httpClient).UpdateEventAsync(alarm.Id, request).ConfigureAwait(false);
            }

            if (stateCode == AlarmStateCodes.Inactive || stateCode == AlarmStateCodes.Deactivated)
            {
                lock (_deactivatedByUser)
                    _deactivatedByUser.Add(alarm.Id);
            }
        }

        /// <summary>
        /// True when this user has deactivated the alarm and it has not yet left the active list.
        /// </summary>
        public bool IsAlarmUserDeactivatedByUser(AlarmEntryDto alarm)
        {
            lock (_deactivatedByUser)
                return _deactivatedByUser.Contains(alarm.Id);
        }

        /// <summary>
        /// Marks this user as present in the zone, or as having left it.
        /// </summary>
        public async Task UpdatePresentState(Guid zoneId, bool present)
        {
            using (var httpClient = CreateHttpClient())
            {
                await new ZonesClient(ApiBaseUrl, httpClient).UpdateZoneStateAsync(zoneId, new UpdateZoneStateRequest { Present = present }, CancellationToken.None).ConfigureAwait(false);
            }
        }

        public async Task CreateJournalEntryAsync(Guid eventId, Guid? residentUserId, JournalCategory? journalCategory, string comment, CancellationToken cancellationToken)
        {
            var request = new CreateEventJournalEntryRequest
            {
                ResidentUserId = residentUserId,
                JournalCategory = journalCategory,
                Comment = comment
            };

            using (var webClient = GetWebClient())
            {
                await webClient.AppEventsClient.CreateJournalEntryAsync(eventId, request, cancellationToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// One page of the site's alarm history, filtered by who handled it and by zone; empty
        /// filters are sent as they are.
        /// </summary>
        public async Task<GetEventHistoryResponse> GetSiteHistoricEventsAsync(string performedByUserIdentifier, string zoneIdentifier, int pageNumber, CancellationToken cancellationToken)
        {
            using (var webClient = GetWebClient())
            {
                return await webClient.AppEventsClient.GetSiteHistoricEventsAsync(performedByUserIdentifier, zoneIdentifier, cancellationToken, pageNumber).ConfigureAwait(false);
            }
        }

        public async Task<GetEventRulesDescriptionResponse> GetEventRulesDescriptionAsync(Guid eventId, CancellationToken cancellationToken)
        {
            using (var webClient = GetWebClient())
            {
                return await webClient.AppEventsClient.GetEventRulesDescriptionAsync(eventId, cancellationToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The attachment's bytes (an image). The id is the attachment's number as text.
        /// </summary>
        public async Task<byte[]> GetAlarmAttachmentByIdAsync(Guid alarmId, string attachmentId)
        {
            using (var httpClient = CreateHttpClient())
            {
                var file = await new EventsClient(ApiBaseUrl, httpClient).GetEventAttachmentsAsync(alarmId, long.Parse(attachmentId)).ConfigureAwait(false);
                if (file?.Stream == null)
                    return null;

                using (var memoryStream = new MemoryStream())
                {
                    await file.Stream.CopyToAsync(memoryStream).ConfigureAwait(false);
                    return memoryStream.ToArray();
                }
            }
        }

        #endregion

        #region Site, users and devices

        /// <summary>
        /// The site's residences with their residents.
        /// </summary>
        public async Task<GetSiteZonesResponse> GetZonesAsync(CancellationToken cancellationToken)
        {
            using (var webClient = GetWebClient())
            {
                return await webClient.AppSitesClient.GetZonesAsync("residents", null, cancellationToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// One page of the site's employees logged into this kind of app, with their client
        /// sessions and access rights.
        /// </summary>
        public async Task<GetSiteEmployeesResponse> GetSiteEmployeesAsync(int pageNumber, int pageSize, CancellationToken cancellationToken)
        {
            using (var webClient = GetWebClient())
            {
                return await webClient.AppUsersClient.GetSiteEmployeesAsync("clientsessions,siteaccessrights", pageNumber, pageSize, new[] { ClientType.HealthCare }, cancellationToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// One page of the site's devices, of every kind, for positioning.
        /// </summary>
        public async Task<GetDevicesResponse> GetTrackableDevicesAsync(WebClient webClient, int pageNumber, int pageSize, CancellationToken cancellationToken)
        {
            return await webClient.AppSitesClient.GetDevicesAsync(null, null, string.Empty, pageNumber, pageSize, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Equips this user with the device, taking it over from anyone wearing it, and adds it to
        /// App.AssignedDevices as assigned from the app.
        /// </summary>
        public async Task AddDeviceToUserAsync(WebClient webClient, DeviceEntry device, CancellationToken cancellationToken)
        {
            await webClient.AppDevicesClient.AddDeviceToUserAsync(device.DeviceId.ToString(), true, cancellationToken).ConfigureAwait(false);

            var assignedDevices = App.AssignedDevices?.Where(ad => ad.DeviceId != device.DeviceId).ToList() ?? new List<UserSiteDeviceItem>();
            assignedDevices.Add(new UserSiteDeviceItem { DeviceId = device.DeviceId, Name = device.Name, IsAssignedFromApp = true });
            App.AssignedDevices = assignedDevices;
        }

        /// <summary>
        /// Takes the device off this user, drops it from App.AssignedDevices and raises
        /// DeviceDetached.
        /// </summary>
        public async Task RemoveDeviceFromUserAsync(WebClient webClient, Guid deviceId, CancellationToken cancellationToken)
        {
            await webClient.AppDevicesClient.RemoveDeviceFromUserAsync(deviceId.ToString(), cancellationToken).ConfigureAwait(false);

            if (App.AssignedDevices != null)
                App.AssignedDevices = App.AssignedDevices.Where(ad => ad.DeviceId != deviceId).ToList();

            DeviceDetached?.Invoke(this, deviceId);
        }

        public async Task<GetUserIndoorPositionResponse> GetUserIndoorPositionAsync(string userIdentifier, CancellationToken cancellationToken)
        {
            using (var webClient = GetWebClient())
            {
                return await webClient.AppUsersClient.GetUserIndoorPositionAsync(userIdentifier, cancellationToken).ConfigureAwait(false);
            }
        }

        public async Task<GetDeviceIndoorPositionResponse> GetDeviceIndoorPositionAsync(string deviceIdentifier, CancellationToken cancellationToken)
        {
            using (var httpClient = CreateHttpClient())
            {
                return await new DevicesClient(ApiBaseUrl, httpClient).GetDeviceIndoorPositionAsync(deviceIdentifier, cancellationToken).ConfigureAwait(false);
            }
        }

        public async Task<GetTrafficServerListResponse> GetTrafficServerListAsync(CancellationToken cancellationToken)
        {
            using (var webClient = GetWebClient())
            {
                return await webClient.AppTrafficServersClient.GetTrafficServerListAsync(null, cancellationToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Without a web client one is made for the call.
        /// </summary>
        public async Task<GetUserDetailsResponse> GetUserDetailsAsync(string include, WebClient webClient, CancellationToken cancellationToken)
        {
            if (webClient != null)
                return await webClient.AppUsersClient.GetUserDetailsAsync(include, cancellationToken).ConfigureAwait(false);

            using (var ownWebClient = GetWebClient())
            {
                return await ownWebClient.AppUsersClient.GetUserDetailsAsync(include, cancellationToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Selects the site and the role (user group) this client works in; an empty role id
        /// selects none.
        /// </summary>
        public async Task UpdateSiteSelectionAsync(WebClient webClient, Guid? siteId, Guid roleId, CancellationToken cancellationToken)
        {
            var request = new UpdateSiteSelection
            {
                SiteId = siteId,
                SelectedUserGroups = roleId == Guid.Empty ? new List<Guid>() : new List<Guid> { roleId }
            };

            await webClient.AppClientsClient.UpdateSiteSelectionAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The user's access rights and reporting settings on the selected site; also sets
        /// App.PrimaryZone and App.SiteName from it. With isThrowOnError false a failure is only
        /// logged and null comes back.
        /// </summary>
        public async Task<GetUserMySiteInfoResponse> GetMySiteInfoCompatAsync(WebClient webClient, CancellationToken cancellationToken, bool isThrowOnError)
        {
            try
            {
                var mySiteInfo = await webClient.AppUsersClient.GetMySiteInfoAsync("access,reporting,primaryzone", cancellationToken).ConfigureAwait(false);
                if (mySiteInfo == null)
                    return null;

                App.PrimaryZone = mySiteInfo.PrimaryZone;
                App.SiteName = mySiteInfo.SiteName;

                return mySiteInfo;
            }
            catch (Exception ex)
            {
                BackLog.AddBackLogDebug($"{nameof(HealthcareClient)}.{nameof(GetMySiteInfoCompatAsync)}: {ex.Message}");
                if (isThrowOnError)
                    throw;
                return null;
            }
        }

        /// <summary>
        /// Stores the site's journal configuration in App.JournalSiteConfig.
        /// </summary>
        public async Task<ICollection<JournalSiteConfigEntry>> GetJournalConfigAsync(WebClient webClient, CancellationToken cancellationToken)
        {
            App.JournalSiteConfig = await webClient.AppEventsClient.GetJournalConfigAsync(cancellationToken).ConfigureAwait(false);
            return App.JournalSiteConfig;
        }

        /// <summary>
        /// Stores the site's alarm open reasons and close solutions in App.SiteEventConfig.
        /// </summary>
        public async Task<GetSiteEventConfigResponse> GetSiteEventConfigAsync(WebClient webClient, CancellationToken cancellationToken)
        {
            App.SiteEventConfig = await webClient.AppEventsClient.GetSiteEventConfigAsync(cancellationToken).ConfigureAwait(false);
            return App.SiteEventConfig;
        }

        /// <summary>
        /// Revokes this client's token on the server.
        /// </summary>
        public async Task DeleteTokenAsync()
        {
            using (var webClient = GetWebClient())
            {
                await webClient.AppTokensClient.DeleteTokenAsync(_token).ConfigureAwait(false);
            }
        }

        #endregion

        #region Telemetry and logs

        public async Task CreateLogEntryAsync(string message, string details)
        {
            using (var webClient = GetWebClient())
            {
                await webClient.AppClientsClient.CreateLogEntryAsync(message, details).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// An empty operation id sends no X-OperationId header.
        /// </summary>
        public async Task CreateTraceTelemetryAsync(string title, string details, string operationId = "", TraceSeverity severity = TraceSeverity.Info, IDictionary<string, string> properties = null)
        {
            var request = new CreateTraceTelemetryRequest
            {
                Title = title,
                Details = details,
                Properties = properties ?? new Dictionary<string, string>(),
                Severity = severity
            };

            using (var webClient = new WebClient(_token.Hostname, CreateHttpClient(null, operationId), false, null, ProjectData.Logger))
            {
                await webClient.AppClientsClient.CreateTraceTelemetryAsync(request, CancellationToken.None).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends the stored trace records one by one, each one as stored; after each one is sent,
        /// onSent is called with its id so it can be deleted.
        /// </summary>
        public async Task CreateBulkTraceTelemetryAsync(List<LogEntry> logs, Action<Guid> onSent)
        {
            using (var webClient = GetWebClient())
            {
                foreach (var log in logs)
                {
                    var request = JsonConvert.DeserializeObject<CreateTraceTelemetryRequest>(log.Content);
                    await webClient.AppClientsClient.CreateTraceTelemetryAsync(request, CancellationToken.None).ConfigureAwait(false);
                    onSent?.Invoke(log.Id);
                }
            }
        }

        /// <summary>
        /// A page view; the details and severity go with it as properties.
        /// </summary>
        public async Task CreatePageViewTelemetryAsync(string name, string uri, string details, TraceSeverity severity)
        {
            var request = new CreatePageViewTelemetryRequest
            {
                Name = name,
                Uri = uri,
                Properties = new Dictionary<string, string>
                {
                    { "Details", details },
                    { "Severity", severity.ToString() }
                }
            };

            using (var httpClient = CreateHttpClient())
            {
                await new ClientsClient(ApiBaseUrl, httpClient).CreatePageViewTelemetryAsync(Utils.ClientIdentifierSelf, request, CancellationToken.None).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// A diagnostic report as an event; each log line is one property.
        /// </summary>
        public async Task CreateDiagnosticReportEventTelemetryAsync(string title, string details, Dictionary<string, string> properties)
        {
            var request = new CreateEventTelemetryRequest
            {
                Title = title,
                Details = details,
                Properties = properties
            };

            using (var webClient = GetWebClient())
            {
                await webClient.AppClientsClient.CreateEventTelemetryAsync(request).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// For a notification that has arrived by push (FCM) or, with isLocal, from the traffic
        /// server: records its arrival when the data asks for telemetry, and acknowledges the event
        /// to the server when it asks for that. Runs in the background; failures are only logged.
        /// </summary>
        public void SendTelemetryOrEventReceivedAck(IDictionary<string, string> data, bool isLocal, string notificationId)
        {
            var receivedTimeUtc = DateTime.UtcNow;

            Task.Run(async () =>
            {
                try
                {
                    data.TryGetValue("operationId", out var operationId);

                    if (data.TryGetValue("sendTelemetry", out var sendTelemetry) && string.Equals(sendTelemetry, "true", StringComparison.OrdinalIgnoreCase))
                    {
                        data.TryGetValue("notificationOriginTimeUtc", out var originTimeUtc);
                        data.TryGetValue("pushSentTimeUtc", out var sentTimeUtc);

                        var request = new CreateEventTelemetryRequest
                        {
                            Title = "Notification received",
                            Details = isLocal ? "TrafficServer" : "FCM",
                            Properties = new Dictionary<string, string>
                            {
                                { "notificationId", notificationId },
                                { "notificationOriginTimeUtc", originTimeUtc },
                                { "pushSentTimeUtc", sentTimeUtc },
                                { "receivedTimeUtc", receivedTimeUtc.ToString("o") }
                            }
                        };

                        using (var webClient = new WebClient(_token.Hostname, CreateHttpClient(null, operationId), false, null, ProjectData.Logger))
                        {
                            await webClient.AppClientsClient.CreateEventTelemetryAsync(request).ConfigureAwait(false);
                        }
                    }

                    if (data.TryGetValue("sendEventReceivedAck", out var sendAck) && string.Equals(sendAck, "true", StringComparison.OrdinalIgnoreCase)
                        && data.TryGetValue("eventLogId", out var eventLogIdText) && long.TryParse(eventLogIdText, out var eventLogId)
                        && data.TryGetValue("eventId", out var eventIdText) && Guid.TryParse(eventIdText, out var eventId))
                    {
                        var acknowledgement = new AcknowledgeEventNotificationReceived
                        {
                            EventLogId = eventLogId,
                            EventId = eventId,
                            ReceivedEventTimeUtc = receivedTimeUtc
                        };

                        using (var webClient = new WebClient(_token.Hostname, CreateHttpClient(null, operationId), false, null, ProjectData.Logger))
                        {
                            await webClient.AppClientsClient.AcknowledgeEventReceivedAsync(acknowledgement, CancellationToken.None).ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggingHelper.LogDetails($"{nameof(HealthcareClient)}.{nameof(SendTelemetryOrEventReceivedAck)}: {ex.Message}");
                }
            });
        }

        /// <summary>
        /// Reports the device's battery, app version and OS version to the server, then again every
        /// ReportStatusInterval, until cancelled. A failed report is only logged.
        /// </summary>
        public async Task ReportStatusPeriodicallyAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    var battery = DependencyService.Get<IBattery>();
                    var request = new ReportStatusRequest
                    {
                        DeviceBatteryPercent = battery?.RemainingChargePercent,
                        DeviceIsCharging = battery == null ? (bool?)null : battery.Status == BatteryStatus.Charging,
                        ClientVersion = Utils.AppVersion(),
                        DeviceOsVersion = Xamarin.Essentials.DeviceInfo.VersionString
                    };

                    using (var webClient = GetWebClient())
                    {
                        await webClient.ReportStatusAsync(request, _token).ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    BackLog.AddBackLogDebug($"{nameof(HealthcareClient)}.{nameof(ReportStatusPeriodicallyAsync)}: {ex.Message}");
                }

                try
                {
                    await Task.Delay(ReportStatusInterval, cancellationToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }

        #endregion

        #region Connection, sound and push

        /// <summary>
        /// Tests the TCP connection to the server (Utils.PingHost) and hands each result to
        /// onTested, every ServerTestInterval until cancelled.
        /// </summary>
        public static async Task TestServerPeriodicallyAsync(CancellationToken cancellationToken, Action<bool> onTested)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                var isConnected = await Task.Run(() => Utils.PingHost()).ConfigureAwait(false);
                onTested?.Invoke(isConnected);

                try
                {
                    await Task.Delay(ServerTestInterval, cancellationToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Passes a change of the server connection on to TcpConnected.
        /// </summary>
        public void InvokeTcpConnected(bool isConnected)
        {
            TcpConnected?.Invoke(isConnected);
        }

        /// <summary>
        /// Reads the media volume and raises SoundLevelChanged when it has crossed the low level
        /// since the last check (always on the first check).
        /// </summary>
        public void CheckSoundSettingsAndNotifyUser()
        {
            var isLow = MediaUtils.GetMediaVolumePercentage() < LowSoundLevel;
            if (_isSoundLevelLow == isLow)
                return;

            _isSoundLevelLow = isLow;
            SoundLevelChanged?.Invoke(this, new SoundLevelChangedEventArgs(isLow));
        }

        /// <summary>
        /// Any HTTP answer from the push service counts as reachable; no answer within the timeout
        /// or a connection error counts as not reachable.
        /// </summary>
        public static async Task<bool> FcmDummyRequest()
        {
            using (var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
            using (var content = new StringContent("{}", Encoding.UTF8, "application/json"))
            {
                try
                {
                    using (await httpClient.PostAsync(FcmUrl, content).ConfigureAwait(false))
                        return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Keeps the new push token in App.PushToken and, when a user is logged in, registers it
        /// with the server in the background; App.IsPushTokenSent tells whether that succeeded.
        /// </summary>
        public static void SendPushRegistrationToServer(string pushToken)
        {
            App.PushToken = pushToken;

            var token = App.Token;
            if (token == null || string.IsNullOrEmpty(pushToken))
                return;

            Task.Run(async () =>
            {
                try
                {
                    using (var webClient = new WebClient(token.Hostname, null, false, null, ProjectData.Logger))
                    {
                        await webClient.RegisterPushNotificationAsync(pushToken, token).ConfigureAwait(false);
                    }

                    App.IsPushTokenSent = true;
                }
                catch (Exception ex)
                {
                    App.IsPushTokenSent = false;
                    LoggingHelper.LogDetails($"{nameof(HealthcareClient)}.{nameof(SendPushRegistrationToServer)}: {ex.Message}");
                }
            });
        }

        #endregion
    }
}
