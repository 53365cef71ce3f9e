/*
 * Runs the Veltelio client library against a StubServer on the local machine. Each test disposes
 * its own server and logs in through Token.CreateAsync. A good password gives a token that reads
 * the user's details over REST, and a wrong one throws HttpResponseException carrying a 401
 * response. The traffic-server socket client must report Connected, then deliver a nudge event
 * after an alarm is posted to the server. Those waits run on TaskCompletionSource objects
 * completed from event handlers and are bounded by 20-second delays.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Veltelio;
using Xunit;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// The Veltelio library against the server stand-in: the token login, the REST client and the traffic-server socket.
    /// </summary>
    public class ServerClientTests
    {
        private const string Room102 = "20000000-0000-4000-8000-000000000102";

        [Fact]
        public async Task ALoginGivesATokenThatReadsTheUsersDetails()
        {
            using var server = new StubServer();
            var token = await Token.CreateAsync(server.Host, "anna", "anna-pw", "HealthCare", "1.0", CancellationToken.None);

            var details = await new Veltelio.WebClient(server.Host).GetUserDetailsAsync(token);

            Assert.Equal("anna", details["UserNameKey"]);
            Assert.Equal("Anna Nilsen", details["NameKey"]);
        }

        [Fact]
        public async Task AWrongPasswordIsRefused()
        {
            using var server = new StubServer();
            var refusal = await Assert.ThrowsAsync<HttpResponseException>(() =>
                Token.CreateAsync(server.Host, "anna", "wrong", "HealthCare", "1.0", CancellationToken.None));
            Assert.Equal(HttpStatusCode.Unauthorized, refusal.Response.StatusCode);
        }

        [Fact]
        public async Task TheTrafficServerNudgesAboutAnAlarmRaisedThere()
        {
            using var server = new StubServer();
            var token = await Token.CreateAsync(server.Host, "anna", "anna-pw", "HealthCare", "1.0", CancellationToken.None);
            // RunContinuationsAsynchronously keeps the test's awaits from resuming inline on the
            // client's event thread. TrySetResult ignores every event after the first, so repeated
            // notifications cannot throw.
            var nudged = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            var connected = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            using var traffic = new TrafficServerClient("localhost", true, false, token);
            traffic.ConnectionStateChanged += (sender, from, to, e) =>
            {
                if (to == ControllerClient.ControllerClientConnectionState.Connected)
                    connected.TrySetResult(true);
            };
            traffic.EventReceived += (sender, e) =>
            {
                if (e.Subject.StartsWith("NudgeEventChangedNotification"))
                    nudged.TrySetResult(e.Text);
            };
            // WhenAny returns whichever task finishes first, so the check passes only if Connected
            // arrives within 20 seconds. The alarm is raised only after that.
            Assert.True(await Task.WhenAny(connected.Task, Task.Delay(20000)) == connected.Task, "no connection to the traffic server");

            // The server's reply text is kept for the failure message if no nudge follows.
            var raised = await server.SendAsync(HttpMethod.Post, "/stub/alarms", "{\"zoneId\":\"" + Room102 + "\",\"typeCode\":\"GeneralAlarm\"}");

            Assert.True(await Task.WhenAny(nudged.Task, Task.Delay(20000)) == nudged.Task, "no nudge after " + raised);
        }
    }
}
