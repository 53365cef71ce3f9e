/*
 * Runs a sticky foreground Android service that keeps the app's server links alive and, as a
 * JobService, restores audio settings when a scheduled job fires. The first OnStartCommand claims
 * the static singleton, goes foreground, creates the shared cancellation source and starts three
 * background activities: the traffic server connection, a periodic TCP server test and periodic
 * status reporting. Nudge events from the traffic server are decoded into a key/value map and
 * handed to MacFirebaseMessagingService.MessageReceived as local pushes, so they take the same
 * path as Firebase messages. TCP test results drive a failure counter that controls the network
 * problem notification, a reconnect sound and stored log entries. OnDestroy cancels the token and
 * clears the static state so a later start begins anew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.Database;
using Android.Media;
using Android.OS;
using Newtonsoft.Json;
using Veltelio;
using static Veltelio.ControllerClient;
using Veltelio.UnityWebService.Client;
using Settings = Android.Provider.Settings;

// ReSharper disable once CheckNamespace
namespace MobileAlarmCentral.Droid
{
    /// <summary>
    /// Exported with the job-binding permission so the system job scheduler can bind to it.
    /// OnStartJob and OnStopJob serve those jobs, while OnStartCommand serves the started-service
    /// path.
    /// </summary>
    [Service(Exported = true, Permission = "android.permission.BIND_JOB_SERVICE")]
    public class HealthcareService : JobService
    {
        /// <summary>
        /// Set by the first OnStartCommand and cleared in OnDestroy. Its non-null state is what
        /// IsReady reports and what blocks a second initialisation, and it is the Context passed to
        /// MessageReceived for nudge events.
        /// </summary>
        internal static HealthcareService _singleton;
        /// <summary>
        /// Current traffic server connection. StartTrafficServerClient replaces it, and
        /// DisposeTrafficServerClientIfNeeded tears it down and also unhooks the three event
        /// handlers.
        /// </summary>
        internal static TrafficServerClient TrafficServerClient;

        /// <summary>
        /// Initial and maximum count of 1, so only one StartTrafficServerClient run builds a
        /// connection at a time; overlapping calls wait instead of creating two clients.
        /// </summary>
        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Held so OnStartCommand starts each periodic loop only once. OnDestroy nulls both fields
        /// after cancelling the token so the next start creates fresh loops.
        /// </summary>
        private static Task _testServerTask;
        private static Task _sendStatusPeriodicallyTask;
        private static SettingsContentObserver _settingsContentObserver;
        /// <summary>
        /// Shared by both periodic loops and by StartTrafficServerClient. It is created lazily in
        /// OnStartCommand, then cancelled and cleared in OnDestroy.
        /// </summary>
        private static CancellationTokenSource _cts;
        private RingerModeStateChangeReceiver _ringerModeStateChangeReceiver;

        public static bool IsReady()
        {
            return _singleton != null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            base.OnStartCommand(intent, flags, startId);
            // A repeat start command while the singleton is set only logs and keeps the service
            // sticky, so foreground setup and the background loops run once per service lifetime.
            if (_singleton != null)
            {
                LoggingHelper.LogDetails("Service Already Started");
                return StartCommandResult.Sticky;
            }

            LoggingHelper.LogDetails("ServiceOnStartCommand");
            _singleton = this;

            var notificationManager = GetSystemService(NotificationService) as NotificationManager;
            var notification = NativeHealthcareClient.GetNotification(this, Resx.AppResources.BackServiceMessage,
                Utils.BackgroundServiceId, notificationManager, Utils.NotificationChannelIdNoSoundNoVibration, null);
            // Start this service in ForeGround to prevent app from getting killed on newer Android OS.
            StartForeground(Utils.BackgroundServiceId, notification);
            
            if (_cts == null)
            {
                _cts = new CancellationTokenSource();
            }
            // Fire-and-forget: connection setup awaits a login check and a network call, so it
            // runs off the start-command thread, and its failures are logged inside
            // StartTrafficServerClient.
            Task.Run(StartTrafficServerClient);

            if (_testServerTask == null)
            {
                // test server connectivity with TCP connect
                _testServerTask = HealthcareClient.TestServerPeriodicallyAsync(
                    _cts.Token,
                    NotifyTcpConnection);
            }
            
            //Periodic
            if (_sendStatusPeriodicallyTask == null)
            {
                // When App.Client is null the conditional call yields null, so no status loop runs
                // and the field stays null.
                _sendStatusPeriodicallyTask = App.Client?.ReportStatusPeriodicallyAsync(_cts.Token);
            }
            
            return StartCommandResult.Sticky;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            LoggingHelper.LogDetails("ServiceOnCreate");
            
            //Android Oreo SwipeAway Fix 
            var uri = Settings.System.ContentUri;
            _settingsContentObserver = new SettingsContentObserver(null);
            // Registered with notifyForDescendants set to true, so changes anywhere under the
            // system settings URI reach the observer.
            ContentResolver.RegisterContentObserver(uri, true, _settingsContentObserver);
            _ringerModeStateChangeReceiver = new RingerModeStateChangeReceiver();
            // Listens for the ringer mode broadcast for as long as the service lives; it is
            // unregistered in OnDestroy.
            RegisterReceiver(_ringerModeStateChangeReceiver, new IntentFilter("android.media.RINGER_MODE_CHANGED"));
        }

        public override void OnDestroy()
        {
            LoggingHelper.LogDetails("ServiceOnDestroy");
            
            NativeHealthcareClient.CancelJobs(this);
            // Cancelling stops the TCP test and status loops and any StartTrafficServerClient
            // still waiting on the semaphore. Nulling the token and tasks lets a later
            // OnStartCommand build new ones.
            _cts?.Cancel();
            _cts = null;
            _testServerTask = null;
            _sendStatusPeriodicallyTask = null;
            DisposeTrafficServerClientIfNeeded();
            
            //Android Oreo SwipeAway Fix 
            try
            {
                // Unregistering a receiver or observer that is not registered throws
                // IllegalArgumentException. That exception is logged here so teardown still goes
                // on to clear the singleton.
                if (_ringerModeStateChangeReceiver != null)
                {
                    UnregisterReceiver(_ringerModeStateChangeReceiver);
                }
                if (_settingsContentObserver != null)
                {
                    ContentResolver.UnregisterContentObserver(_settingsContentObserver);
                    _settingsContentObserver = null;
                }
            }
            catch (Java.Lang.IllegalArgumentException exception)
            {
                Android.Util.Log.Error(nameof(HealthcareService), exception.ToString());
            }
            catch
            {
                // ignored
            }

            // Cleared late so IsReady stays true while the teardown above runs, and so the next
            // OnStartCommand performs full initialisation.
            _singleton = null;

            base.OnDestroy();
        }

        /// <summary>
        /// Start connection with TrafficServer to receive push event (Nudge and Message/VoIP)
        /// </summary>
        /// <returns></returns>
        public static async Task StartTrafficServerClient()
        {
            var semaphoreAcquired = false;
            try
            {
                // Waits using the shared token. If the token is cancelled while waiting, the
                // exception is caught below and semaphoreAcquired stays false, so Release is not
                // called for a slot never taken.
                await _semaphoreSlim.WaitAsync(_cts.Token).ConfigureAwait(false);
                semaphoreAcquired = true;
            
                LoggingHelper.LogDetails("ServiceOnStartTrafficServer");
                var isLoggedIn = await DbHelper.IsUserLoggedInWithVeltelioClientsInitAsync().ConfigureAwait(false);
                // Returns before contacting the controller and leaves any existing client
                // untouched.
                if (!isLoggedIn)
                {
                    LoggingHelper.LogDetails("CheckIsUserLoggedInWithVeltelioClientsInit FAILED");
                    return;
                }
               
                //New Implementation get traffic-server ip from controller
                var trafficServers = await App.Client.GetTrafficServerListAsync(_cts.Token).ConfigureAwait(false);
                // Only the first active entry is used: a list of inactive A, active B and active C
                // connects to B. With no active server nothing changes, and any current client
                // stays.
                var activeTrafficServers = trafficServers.TrafficServers.Where(ts => ts.Active);
                if (activeTrafficServers.Any())
                {
                    var hostName = activeTrafficServers.First().HostAddress;
                    LoggingHelper.LogDetails($"TrafficServerClient creating instance to {hostName}" );
                    // Disposes the previous client first, so a restart never leaves two
                    // connections with handlers attached.
                    DisposeTrafficServerClientIfNeeded();
                    // TLS is on and certificate errors are not ignored; App.Token is passed to the
                    // new client.
                    TrafficServerClient = new TrafficServerClient(hostName, tlsEnabled: true, ignoreSslPolicyErrors: false, App.Token);
                    TrafficServerClient.ConnectionStateChanged += TrafficServerClient_ConnectionStateChanged;
                    TrafficServerClient.EventReceived += TrafficServerClient_EventReceived;
                    TrafficServerClient.LoginResponseAnnouncement += TrafficServerClient_LoginResponseAnnouncement;
                    LoggingHelper.LogDetails("ServiceOnStartedTrafficServer");
                }
            }
            catch (Exception e)
            {
                LoggingHelper.LogDetails("TrafficServerClient creating failed " + e.Message);
            }
            finally
            {
                if (semaphoreAcquired)
                {
                    _semaphoreSlim.Release();
                }
            }
        }

        /// <summary>
        /// Unsubscribes before Dispose so the disposed client's events no longer reach these static
        /// handlers, then clears the field. Calling this with no client does nothing.
        /// </summary>
        internal static void DisposeTrafficServerClientIfNeeded()
        {
            if (TrafficServerClient != null)
            {
                TrafficServerClient.EventReceived -= TrafficServerClient_EventReceived;
                TrafficServerClient.ConnectionStateChanged -= TrafficServerClient_ConnectionStateChanged;
                TrafficServerClient.LoginResponseAnnouncement -= TrafficServerClient_LoginResponseAnnouncement;
                TrafficServerClient.Dispose();
                TrafficServerClient = null;
                LoggingHelper.LogDetails("TrafficServerClient Disposed");
            }
        }

        private static void TrafficServerClient_LoginResponseAnnouncement(object sender, LoginResponseEventArgs e)
        {
            // A login reply whose value contains invalid-token disposes the sending client and
            // ends that connection; the TrafficServerClient field itself is not cleared here.
            if (e.ControllerMessage.Value.Contains("invalid-token"))
            {
                LoggingHelper.LogDetails("LoginResponseAnnouncement invalid-token");
                ((TrafficServerClient)sender).Dispose();
            }
        }

        private static void TrafficServerClient_ConnectionStateChanged(object sender, ControllerClientConnectionState from,
            ControllerClientConnectionState to, Exception e)
        {
            // State changes are only recorded in the backlog; nothing reconnects from this
            // handler.
            BackLog.AddBackLog($"TrafficServerClient from {from} to {to}");
        }

        private static void TrafficServerClient_EventReceived(object sender, EventReceivedEventArgs e)
        {
            // Events whose subject does not start with the nudge prefix are ignored.
            if (e.Subject.StartsWith(Utils.NudgeEvent))
            {
                try
                {
                    // Text carries the nudge prefix followed by Base64 of UTF-8 JSON, so removing
                    // the prefix's length leaves only the Base64 part. Bad Base64 or bad JSON
                    // throws and is logged in the catch below.
                    var base64NudgeJson = e.Text.Remove(0, Utils.NudgeEvent.Length);
                    var jsonString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(base64NudgeJson));
                    var nudgeEventChangedNotification =
                        JsonConvert.DeserializeObject<NudgeEventChangedNotification>(jsonString);
            
                    // A missing property leaves its out value null, and the ?. calls below turn
                    // that into a null map value.
                    nudgeEventChangedNotification.Properties.TryGetValue("notificationOriginTimeUtc", out var notificationOriginTimeUtcObj);
                    nudgeEventChangedNotification.Properties.TryGetValue("pushSentTimeUtc", out var sentTimeUtcObj);
                    nudgeEventChangedNotification.Properties.TryGetValue("sendEventReceivedAck", out var isSendAckObj);
                    nudgeEventChangedNotification.Properties.TryGetValue("eventLogId", out var eventLogIdObj);
                    nudgeEventChangedNotification.Properties.TryGetValue("eventId", out var eventIdObj);
                    
                    // Uses the keys MessageReceived reads (message, notificationId, sound) plus
                    // telemetry fields. The operation id is the subject minus the prefix, and the
                    // sound name gets a .wav suffix. A JSON boolean true becomes "True" and then
                    // "true".
                    IDictionary<string, string> data = new Dictionary<string, string>
                    {
                        {"sendTelemetry", "true"},
                        {"operationId", e.Subject.Remove(0, Utils.NudgeEvent.Length)},
                        {"notificationId", nudgeEventChangedNotification.NotificationId},
                        {"message", nudgeEventChangedNotification.Message},
                        {"sound", nudgeEventChangedNotification.Sound + ".wav"},
                        {"notificationOriginTimeUtc", notificationOriginTimeUtcObj?.ToString()},
                        {"pushSentTimeUtc", sentTimeUtcObj?.ToString()},
                        {"sendEventReceivedAck", isSendAckObj?.ToString().ToLower()},
                        {"eventLogId", eventLogIdObj?.ToString()},
                        {"eventId", eventIdObj?.ToString()},
                    };
                    
                    // Passing isLocal as true makes MessageReceived dispose the traffic client,
                    // rather than delete the Firebase instance, when the user is logged out. It
                    // runs on the thread pool so the event callback returns at once.
                    Task.Run(() => MacFirebaseMessagingService.MessageReceived(_singleton, data, true));
                }
                catch (Exception exception)
                {
                    Android.Util.Log.Error(nameof(HealthcareService), exception.ToString());
                }
            }
        }

        /// <summary>
        /// Set Network Problem notification if cannot connect to TCP
        /// </summary>
        /// <param name="isConnected"></param>
        private void NotifyTcpConnection(bool isConnected)
        {
            // Assigns the result to HealthcareClient.IsConnected and branches on it, so the shared
            // flag is updated before either branch runs.
            if (HealthcareClient.IsConnected = isConnected)
            {
                // Recovery work runs only on the first success after one or more failures.
                // Repeated successes just hide the notification and raise the connected callback.
                if (HealthcareClient.TcpFailCounter > 0)
                {
                    // play sound only if fail count is at least 3 times
                    if (HealthcareClient.TcpFailCounter >= 3)
                    {
                        // For example, after failures 1, 2 and 3 the counter is 3, so the
                        // reconnect sound plays; after only 2 failures the counter is reset
                        // silently.
                        NativeHealthcareClient.PlayNetworkConnectedSound();
                    }
                    HealthcareClient.TcpFailCounter = 0;
                    BackLog.AddServerTestBackLog($"{DateTime.Now.ToString(Utils.DateTimeFormat)} {App.Token?.Hostname} test SUCCESS");
                    NativeHealthcareClient.StartTrafficServerClientIfNeeded();
                    
                    Task.Run(async () =>
                    {
                        if (App.Client == null) return;
                        // Keeps the first stored log entry and drops the rest. With five rows,
                        // RemoveRange(1, 4) leaves one; the table is then emptied, that row is
                        // reinserted and it is sent in bulk with DeleteLogEntry passed along.
                        var logs = await DbHelper.Connection.Table<LogEntry>().ToListAsync().ConfigureAwait(false);
                        if (logs.Any())
                        {
                            if (logs.Count > 1)
                            {
                                logs.RemoveRange(1, logs.Count - 1);
                            }
                            await DbHelper.DeleteAllItemsAsync<LogEntry>(DbHelper.Connection).ConfigureAwait(false);
                            await DbHelper.Connection.InsertAllAsync(logs, true).ConfigureAwait(false);
                            await App.Client.CreateBulkTraceTelemetryAsync(logs, DbHelper.DeleteLogEntry).ConfigureAwait(false);
                        }
                    });
                }
                NativeHealthcareClient.HideNotification(Utils.SystemNotificationId);
                App.Client?.InvokeTcpConnected(isConnected);
            }
            else
            {
                // Counts consecutive failures, since every recovery above resets it to zero.
                HealthcareClient.TcpFailCounter++;
                
                var failMessage = $"{DateTime.Now.ToString(Utils.DateTimeFormat)} {App.Token?.Hostname} test FAILS tries={HealthcareClient.TcpFailCounter}";
                BackLog.AddServerTestBackLog(failMessage);
                BackLog.LastTcpFail = $"Siste feil {DateTime.Now.ToString(Utils.DateTimeFormat)}";

                // From the third consecutive failure on, each failure stores an error trace as a
                // LogEntry, which the next recovery flushes.
                if (HealthcareClient.TcpFailCounter >= 3)
                {
                    var createTraceTelemetryRequest = new CreateTraceTelemetryRequest()
                    {
                        Title = "Problematic connection",
                        Details = failMessage,
                        Properties = new Dictionary<string, string>(),
                        Severity = TraceSeverity.Error
                    };
                    
                    Task.Run(() => DbHelper.Connection.InsertAsync(new LogEntry
                    {
                        Id = Guid.NewGuid(),
                        Content = createTraceTelemetryRequest.ToJson()
                    }));
                }
                // Uses equality rather than >=, so the problem notification and the disconnected
                // callback fire once per outage: failures 1 and 2 skip this, 3 fires it, and 4 and
                // later do not.
                if (HealthcareClient.TcpFailCounter == 3)
                {
                    NativeHealthcareClient.ShowNetworkConnectionProblemNotification();
                    App.Client?.InvokeTcpConnected(isConnected);
                }
            }
        }

        public override bool OnStartJob(JobParameters args)
        {
            LoggingHelper.LogDetails("OnStartJob");

            // Restores the media volume saved in the job extras under old_media_volume; GetInt
            // returns 0 when the key is absent.
            var oldMediaVolume = args.Extras.GetInt("old_media_volume");
            NativeHealthcareClient.SetMediaVolume(oldMediaVolume, this);

            NativeHealthcareClient.SetRingerMode(RingerMode.Normal, this);
            // The work is synchronous, so the job is reported finished before returning, and false
            // asks for no reschedule.
            JobFinished(args, false);
            return true;
        }

        public override bool OnStopJob(JobParameters args)
        {
            // Returning true asks the scheduler to reschedule the job if it is stopped before
            // JobFinished.
            return true;
        }
    }
}
