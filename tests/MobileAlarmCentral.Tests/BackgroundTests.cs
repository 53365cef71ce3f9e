/*
 * Tests the app's Android background path: push messages injected with AppProcess.Send("push …"),
 * the background service's traffic connection and status reports held by StubServer, and the app's
 * reaction when the network to the server drops. Each test checks two sides. One is the app's
 * printed output (notification text, "screen on", sound start and cancel lines), read from a mark
 * so that earlier output does not count. The other is the server's /stub/state, polled by
 * WaitForState. The nested Network class sits between the app and the server's HTTPS port, so a
 * test can cut and restore connections and see the app's bare reachability tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// Alarms received in the background on Android: the push service's messages, the background service
    /// with its traffic-server connection and status reports, and the network status.
    /// </summary>
    public class BackgroundTests
    {
        /// <summary>
        /// Event id of the alarm already on the server; pushes refer to it.
        /// </summary>
        private const string Room102Alarm = "ee000000-0000-4000-8000-000000000001";
        /// <summary>
        /// Zone id used to raise a fire alarm in Rom 102.
        /// </summary>
        private const string Room102 = "20000000-0000-4000-8000-000000000102";
        private const string NoConnection = "No connection to the server.";
        /// <summary>
        /// The no-connection message as it appears in a screen dump, used to check that the alarm
        /// page's banner is there or gone.
        /// </summary>
        private const string NoConnectionBanner = "Label \"" + NoConnection + "\"";

        [Fact]
        public void PushForAnAlarmWakesThePhonePlaysItsSoundShowsItAndIsAcknowledged()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");

            // The phone's push token has reached the server, so the server can send it pushes.
            var token = WaitForFile(Path.Combine(app.DataFolder, "firebase_messaging_token"));
            // The server can only push to this phone once some session lists the token from the
            // file among its push handles.
            WaitForState(server, s => Sessions(s).Any(c => c.GetProperty("PushHandles").EnumerateArray().Any(h => h.GetString() == token)), "the push token");

            // The push asks for an acknowledgement, which is checked on the server below under
            // event log 1.
            app.Send("push " + Push("n-1", "Patient signal Rom 102", "emergency.wav", 1, Room102Alarm));
            var printed = app.WaitFor("Mobile Alarm Central: Patient signal Rom 102", 20);
            Assert.Contains("screen on", printed);
            Assert.Contains("start emergency.wav", printed);
            WaitForState(server, s => Acks(s, 1) == 1, "the acknowledgement of event log 1");
        }

        [Fact]
        public void RepeatedPushIsDropped()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            WaitForFile(Path.Combine(app.DataFolder, "firebase_messaging_token"));

            // The output length now is the mark, so the counts below cover only the pushes of this
            // test.
            var mark = app.Output.Length;
            app.Send("push " + Push("n-1", "Patient signal Rom 102", "emergency.wav", 1, Room102Alarm));
            app.WaitFor("Patient signal Rom 102", 20);
            // Same notificationId n-1 again: this one must print and play nothing and send no
            // acknowledgement.
            app.Send("push " + Push("n-1", "Patient signal Rom 102", "emergency.wav", 1, Room102Alarm));
            // Another notification for the same event comes through.
            app.Send("push " + Push("n-2", "Patient signal again Rom 102", "assault.wav", 1, Room102Alarm));
            app.WaitFor("start assault.wav", 20);
            // Two acknowledgements: one for n-1 and one for n-2, none for the repeat.
            WaitForState(server, s => Acks(s, 1) == 2, "two acknowledgements of event log 1");

            // The one-second pause gives late output from the repeated push time to appear before
            // the counts are taken.
            Thread.Sleep(1000);
            var printed = app.Output.Substring(mark);
            Assert.Equal(1, Count(printed, "start emergency.wav"));
            Assert.Equal(1, Count(printed, "Mobile Alarm Central: Patient signal Rom 102"));
            // The count is read once more after the pause, so a late acknowledgement of the repeat
            // would raise it to 3.
            Assert.Equal(2, Acks(State(server), 1));
        }

        [Fact]
        public async Task BackgroundServiceConnectsReportsStatusAndANudgedAlarmGoesThePushWay()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");

            // Connected to the traffic server the server lists, and the status report is there.
            var state = WaitForState(server, s => s.GetProperty("TrafficClients").GetInt32() == 1
                && Sessions(s).Any(c => c.GetProperty("LastStatus").ValueKind == JsonValueKind.Object), "the traffic connection and the status report");
            var status = Sessions(state).Select(c => c.GetProperty("LastStatus")).First(c => c.ValueKind == JsonValueKind.Object);
            Assert.Equal("1.0.0", status.GetProperty("ClientVersion").GetString());
            Assert.True(status.GetProperty("DeviceBatteryPercent").GetInt32() > 0);

            var mark = app.Output.Length;
            var raised = JsonDocument.Parse(await server.SendAsync(HttpMethod.Post, "/stub/alarms", "{\"zoneId\":\"" + Room102 + "\",\"typeCode\":\"FireAlarm\"}")).RootElement;
            // Raising the alarm nudges the one connected client, which then receives the alarm
            // like a push.
            Assert.Equal(1, raised.GetProperty("NudgedClients").GetInt32());
            // The event log id returned by the raise is what the app's acknowledgement must carry.
            var eventLogId = raised.GetProperty("EventLogId").GetInt64();

            var printed = WaitForOutput(app, mark, "Mobile Alarm Central: FireAlarm Rom 102");
            Assert.Contains("screen on", printed);
            Assert.Contains("start alarmcall.wav", printed);
            WaitForState(server, s => Acks(s, eventLogId) == 1, "the acknowledgement of the raised alarm");
        }

        /// <summary>
        /// The network between the phone and the server goes down right after a reachability test got through: the
        /// next tests fail 10, 20 and 30 s later, and only the third tells the user (notification, offline sound, the
        /// alarm page's banner). When the network is back, the online sound plays, the banner and notification go,
        /// and the problem's log, kept from the third failure on, reaches the server.
        /// </summary>
        [Fact]
        public void ThirdFailedServerTestTellsTheUserAndTheConnectionComesBack()
        {
            using var server = new StubServer();
            // The app is pointed at Network's port instead of the server's, so the test controls
            // every connection it makes.
            using var network = new Network(server.HttpsPort);
            using var app = new AppProcess();
            // Setup is done by hand here, not through SetUpAndLogIn, because the server address
            // must be Network's local port.
            AppSteps.WaitForPage(app, 0, AppSteps.BasicSetupPage);
            AppSteps.Do(app, "type Server localhost:" + network.Port);
            var mark = AppSteps.Send(app, "tap Save");
            AppSteps.WaitForPage(app, mark, AppSteps.LoginPage);
            AppSteps.LogIn(app, "anna", "anna-pw");
            Assert.DoesNotContain(NoConnectionBanner, AppSteps.Do(app, "show"));

            // Time of the last reachability test that got through, counted from now; the failures
            // are measured from it.
            var tested = network.WaitForTest(DateTime.UtcNow, 20);
            network.Cut();
            mark = app.Output.Length;
            // Up to 45 s: three failed tests at about 10, 20 and 30 s after the last good one,
            // plus margin.
            WaitForOutput(app, mark, "Mobile Alarm Central: " + NoConnection, 45);
            var told = DateTime.UtcNow;
            // More than 25 s shows that neither the first failure (about 10 s) nor the second
            // (about 20 s) told the user.
            Assert.True(told - tested > TimeSpan.FromSeconds(25), $"told {(told - tested).TotalSeconds:0.0} s after the last test that got through");
            var printed = WaitForOutput(app, mark, "start offline.wav", 5);
            Assert.Contains("screen on", printed);
            // The alarm page's banner must be showing while the connection is down.
            Assert.Contains(NoConnectionBanner, AppSteps.Do(app, "show"));

            mark = app.Output.Length;
            // Restore rebinds the same port, so the app's configured address works again without
            // changes.
            network.Restore();
            WaitForOutput(app, mark, "start online.wav", 20);
            // The output must show a cancel line after the online sound, and the banner is then
            // checked to be gone.
            WaitForOutput(app, mark, "cancel 1");
            Assert.DoesNotContain(NoConnectionBanner, AppSteps.Do(app, "show"));
            var state = WaitForState(server, s => Sessions(s).SelectMany(c => c.GetProperty("Log").EnumerateArray())
                .Any(l => l.GetProperty("Kind").GetString() == "trace" && l.GetProperty("Text").GetString().Contains("Problematic connection")), "the connection problem's log");
            var trace = Sessions(state).SelectMany(c => c.GetProperty("Log").EnumerateArray())
                .First(l => l.GetProperty("Kind").GetString() == "trace" && l.GetProperty("Text").GetString().Contains("Problematic connection"));
            // The trace must report three tries, matching the three failed tests before the user
            // was told.
            Assert.Contains("tries=3", trace.GetProperty("Text").GetString());
        }

        /// <summary>
        /// Every value is a string, the event log id included; sendEventReceivedAck "true" makes
        /// the app acknowledge receipt to the server.
        /// </summary>
        private static string Push(string notificationId, string message, string sound, long eventLogId, string eventId) =>
            JsonSerializer.Serialize(new Dictionary<string, string>
            {
                { "notificationId", notificationId },
                { "message", message },
                { "sound", sound },
                { "sendEventReceivedAck", "true" },
                { "eventLogId", eventLogId.ToString() },
                { "eventId", eventId },
            });

        /// <summary>
        /// Blocks on the async call, so the polling helpers can stay synchronous.
        /// </summary>
        private static JsonElement State(StubServer server) =>
            JsonDocument.Parse(server.SendAsync(HttpMethod.Get, "/stub/state").GetAwaiter().GetResult()).RootElement;

        private static IEnumerable<JsonElement> Sessions(JsonElement state) => state.GetProperty("Sessions").EnumerateArray();

        /// <summary>The acknowledgements of receipt the server holds for the event log entry.</summary>
        private static int Acks(JsonElement state, long eventLogId) =>
            Sessions(state).SelectMany(c => c.GetProperty("Log").EnumerateArray())
                .Count(l => l.GetProperty("Kind").GetString() == "eventreceived"
                    && JsonDocument.Parse(l.GetProperty("Text").GetString()).RootElement.GetProperty("EventLogId").GetInt64() == eventLogId);

        /// <summary>
        /// Polls every 200 ms, checks at least once after the deadline, and puts the last state
        /// into the timeout message.
        /// </summary>
        private static JsonElement WaitForState(StubServer server, Func<JsonElement, bool> condition, string what, int seconds = 20)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                var state = State(server);
                if (condition(state))
                    return state;
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException($"The server did not get {what}:\n{state}");
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Looks only at output after the mark and returns that part; the timeout message holds all
        /// output for diagnosis.
        /// </summary>
        private static string WaitForOutput(AppProcess app, int mark, string text, int seconds = 20)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                var printed = app.Output.Substring(mark);
                if (printed.Contains(text))
                    return printed;
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException($"The app did not print \"{text}\". It printed:\n{app.Output}");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Returns the file's contents once it exists, giving up after 20 s.
        /// </summary>
        private static string WaitForFile(string path)
        {
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (!File.Exists(path))
            {
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException(path + " did not appear.");
                Thread.Sleep(100);
            }
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Regex.Escape makes the part match literally; non-overlapping occurrences are counted.
        /// </summary>
        private static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        /// <summary>
        /// The phone's network to the server: forwards connections on a local port to the server's HTTPS port. Cut
        /// drops them and refuses new ones; Restore lets them through again. A connection that sends nothing is the
        /// app's reachability test (it only connects and closes); the times of those that got through are kept.
        /// </summary>
        private sealed class Network : IDisposable
        {
            /// <summary>
            /// The server's HTTPS port that every accepted connection is forwarded to.
            /// </summary>
            private readonly int _serverPort;
            /// <summary>
            /// Both ends of every forwarded connection, so that Cut can close them; it is locked
            /// because forwards run on other threads.
            /// </summary>
            private readonly List<TcpClient> _open = new List<TcpClient>();
            /// <summary>
            /// Accept times of reachability tests that reached the server; it is locked for the
            /// same reason.
            /// </summary>
            private readonly List<DateTime> _tests = new List<DateTime>();
            /// <summary>
            /// Not readonly: Restore replaces it with a new listener on the same port.
            /// </summary>
            private TcpListener _listener;

            public Network(int serverPort)
            {
                _serverPort = serverPort;
                // Port 0 lets the system choose a free port, which is read back into Port and
                // reused by Restore.
                _listener = new TcpListener(IPAddress.Loopback, 0);
                _listener.Start();
                Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
                // The accept loop runs in the background and ends when the listener is stopped.
                _ = AcceptAsync(_listener);
            }

            public int Port { get; }

            /// <summary>Waits for a reachability test that got through after the time; returns when it came.</summary>
            public DateTime WaitForTest(DateTime after, int seconds)
            {
                // Checks every 50 ms; it returns the latest recorded test, not the first one after
                // the time.
                var deadline = DateTime.UtcNow.AddSeconds(seconds);
                while (DateTime.UtcNow < deadline)
                {
                    lock (_tests)
                    {
                        if (_tests.Any(t => t > after))
                            return _tests.Last();
                    }
                    Thread.Sleep(50);
                }
                throw new TimeoutException("The app did not test the connection to the server.");
            }

            public void Cut()
            {
                // Stopping the listener makes the pending accept throw, which ends that accept
                // loop; new connections are then refused.
                _listener.Stop();
                lock (_open)
                {
                    foreach (var client in _open)
                        client.Dispose();
                    _open.Clear();
                }
            }

            public void Restore()
            {
                // Binding the same port again keeps the address the app was given; a new accept
                // loop serves it.
                _listener = new TcpListener(IPAddress.Loopback, Port);
                _listener.Start();
                _ = AcceptAsync(_listener);
            }

            private async Task AcceptAsync(TcpListener listener)
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = await listener.AcceptTcpClientAsync();
                    }
                    catch (Exception)
                    {
                        // Any accept failure, including the one caused by Cut stopping the
                        // listener, ends this loop quietly.
                        return;
                    }
                    // The accept time is taken here, before forwarding, so a test's recorded time
                    // is when it connected.
                    _ = ForwardAsync(client, DateTime.UtcNow);
                }
            }

            private async Task ForwardAsync(TcpClient client, DateTime accepted)
            {
                // Both ends are registered before connecting, so a Cut during the connect also
                // closes them.
                var server = new TcpClient();
                lock (_open)
                {
                    _open.Add(client);
                    _open.Add(server);
                }
                try
                {
                    // If the server cannot be reached this throws, and the connection is closed
                    // without being recorded as a test.
                    await server.ConnectAsync(IPAddress.Loopback, _serverPort);
                    // An HTTPS connection sends its hello at once; the reachability test sends nothing and closes.
                    if (!await Task.Run(() => client.Client.Poll(1000000, SelectMode.SelectRead) && client.Available > 0))
                    {
                        lock (_tests)
                            _tests.Add(accepted);
                    }
                    // As soon as either direction ends, the finally block closes both sockets,
                    // which also stops the other copy.
                    await Task.WhenAny(client.GetStream().CopyToAsync(server.GetStream()), server.GetStream().CopyToAsync(client.GetStream()));
                }
                catch (Exception)
                {
                }
                finally
                {
                    client.Dispose();
                    server.Dispose();
                }
            }

            /// <summary>
            /// Disposing stops the listener and closes every open connection, the same as Cut.
            /// </summary>
            public void Dispose() => Cut();
        }
    }
}
