using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using Xunit;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// Calls from the app (a phone number, speech set up by the server, SIP), the call page, SIP registration
    /// and incoming SIP calls, and digital supervision, driven on the phone against the server stand-in and the SIP
    /// stand-in (whose network side the host's "sip" command plays).
    /// </summary>
    public class CallTests
    {
        private const string CallPage = "== MobileAlarmCentral.CallPage";
        private const string EmployeeDetailsPage = "== MobileAlarmCentral.EmployeeDetailsPage";
        private const string ZoneDetailsPage = "== MobileAlarmCentral.ResidentsZoneDetailsPage";
        private const string Anna = "e0000000-0000-4000-8000-000000000001";
        private const string Bjorn = "e0000000-0000-4000-8000-000000000002";
        private const string Phone = "+4790000555";

        [Fact]
        public void CallsGoToTheNumberOrThroughTheServer()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUpAndLogIn(app, server);

            // The residence's speech unit has a number of its own: the phone dials it (the first tap asks for the
            // permission to call).
            OpenResidence(app, "Rom 102");
            AppSteps.Do(app, "tap Call");
            var mark = AppSteps.Send(app, "tap Call");
            app.WaitFor("(the app opened");
            Assert.Contains("(the app opened android.intent.action.CALL tel:+4790000192)", app.Output.Substring(mark));

            // Without SIP an employee is called through the server, which rings this phone's number.
            OpenEmployee(app, "Anna Nilsen");
            AppSteps.Do(app, "tap Call");
            var call = WaitForLog(server, kind => kind.StartsWith("call "), text => text.Contains(Anna)).Single();
            Assert.Equal(Phone, JsonDocument.Parse(call).RootElement.GetProperty("PhoneNumber").GetString());
            Assert.StartsWith(EmployeeDetailsPage, AppSteps.LastPrint(app.Output));
        }

        [Fact]
        public void SipCallShowsTheCallPageUntilHangUp()
        {
            using var server = new StubServer("--SipEnabled", "true");
            using var app = new AppProcess();
            SetUpAndLogIn(app, server);

            OpenEmployee(app, "Anna Nilsen");
            var mark = AppSteps.Send(app, "tap Call");
            var screen = AppSteps.WaitForPage(app, mark, CallPage);
            Assert.Contains("\"+4790000001\"", screen);
            var session = WaitForLog(server, kind => kind == "sipcall", text => true).Single();
            Assert.Contains($"\"ToSipDeviceIdentifier\":\"{Anna}\"", session);
            Assert.Matches("\"FromSipDeviceIdentifier\":\"sip[0-9a-f]+\"", session);

            // The called party picks up.
            screen = AppSteps.Do(app, "wait Connected");
            Assert.Contains("Button \"Hang up\"", screen);
            Assert.DoesNotContain("Answer", screen);

            screen = AppSteps.Do(app, "tap Hang up");
            Assert.StartsWith(EmployeeDetailsPage, screen);
        }

        [Fact]
        public void IncomingSipCallIsAnsweredAndEndsWhenTheCallerHangsUp()
        {
            using var server = new StubServer("--SipEnabled", "true");
            using var app = new AppProcess();
            SetUpAndLogIn(app, server);

            var screen = Invite(app, $"sip:{Bjorn}@localhost:5060 Bjørn Lie");
            Assert.StartsWith(CallPage, screen);
            Assert.Contains("\"Bjørn Lie\"", screen);
            Assert.Contains("\"Incoming call\"", screen);

            AppSteps.Do(app, "tap Answer");
            screen = AppSteps.Do(app, "wait Connected");
            Assert.DoesNotContain("Answer", screen);

            var mark = AppSteps.Send(app, "sip bye");
            Assert.StartsWith(AppSteps.AlarmsPage, AppSteps.WaitForPage(app, mark, AppSteps.AlarmsPage));
        }

        [Fact]
        public void DigitalSupervisionShowsTheCameraUntilStopped()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUpAndLogIn(app, server);

            OpenResidence(app, "Rom 102");
            var screen = AppSteps.Do(app, "tap Digital supervision");
            Assert.StartsWith("== MobileAlarmCentral.DigitalSupervisionPage", screen);
            Assert.Contains("\"Olav Berg\\nRom 102\"", screen);
            Assert.Contains("Button \"Start Night supervision\"", screen);

            AppSteps.Do(app, "tap Start Night supervision");
            screen = AppSteps.Do(app, "wait Supervision stops in");
            Assert.DoesNotContain("Start Night supervision", screen);
            var call = WaitForLog(server, kind => kind.StartsWith("call "), text => text.Contains("\"VideoOutMode\":2")).Single();
            Assert.Contains("\"EnableVideoOut\":true", call);
            // The app shows the camera's stream that the server named.
            WaitForLog(server, kind => kind.StartsWith("call "), text => text == "streaming");

            screen = AppSteps.Do(app, "tap Stop supervision");
            Assert.StartsWith(ZoneDetailsPage, screen);
            WaitForLog(server, kind => kind.StartsWith("call "), text => text == "ended");
        }

        [Fact]
        public void IncomingSipCallsFromOthersThanTheSipServerAreRefused()
        {
            using var server = new StubServer("--SipEnabled", "true");
            using var app = new AppProcess();
            SetUpAndLogIn(app, server);

            // A call that is not answered is rejected; the phone rings again for the next one.
            Assert.StartsWith(CallPage, Invite(app, $"sip:{Bjorn}@localhost Bjørn Lie"));
            Assert.StartsWith(AppSteps.AlarmsPage, AppSteps.Do(app, "tap Hang up"));

            // The caller must be a user (a GUID) at the SIP server, on its port or none.
            foreach (var caller in new[] { "sip:mallory@localhost", $"sip:{Bjorn}@elsewhere.example", $"sip:{Bjorn}@localhost:5070", $"sip:{System.Guid.Empty}@localhost" })
            {
                AppSteps.Do(app, "sip " + caller + " Mallory");
                System.Threading.Thread.Sleep(1000);
                Assert.StartsWith(AppSteps.AlarmsPage, AppSteps.Do(app, "show"));
            }

            Assert.StartsWith(CallPage, Invite(app, $"sip:{Bjorn}@127.0.0.1 Bjørn Lie"));
        }

        /// <summary>
        /// The first-run setup with this phone's number, and a login as anna; ends on the alarm list.
        /// </summary>
        private static void SetUpAndLogIn(AppProcess app, StubServer server)
        {
            AppSteps.WaitForPage(app, 0, AppSteps.BasicSetupPage);
            AppSteps.Do(app, "type Server " + server.Host);
            AppSteps.Do(app, "type Phone " + Phone);
            AppSteps.WaitForPage(app, AppSteps.Send(app, "tap Save"), AppSteps.LoginPage);
            AppSteps.LogIn(app, "anna", "anna-pw");
        }

        /// <summary>
        /// An INVITE from the SIP network; waits for the call page (the phone registers on the SIP server after the
        /// login, so the first INVITE may come before it has).
        /// </summary>
        private static string Invite(AppProcess app, string callerAndName)
        {
            for (int attempt = 0; ; attempt++)
            {
                var mark = AppSteps.Send(app, "sip " + callerAndName);
                var screen = AppSteps.WaitForPage(app, mark, "==", "(no change)");
                if (!app.Output.Substring(mark).Contains("not registered") || attempt == 20)
                    return screen.StartsWith(CallPage) ? screen : AppSteps.WaitForPage(app, mark, CallPage);
                System.Threading.Thread.Sleep(500);
            }
        }

        private static void OpenResidence(AppProcess app, string room)
        {
            AppSteps.Do(app, "tap menu");
            AppSteps.Do(app, "tap Residents");
            AppSteps.Do(app, "wait " + room);
            var mark = AppSteps.Send(app, "tap " + room);
            AppSteps.WaitForPage(app, mark, ZoneDetailsPage);
            AppSteps.Do(app, "wait Call");
        }

        private static void OpenEmployee(AppProcess app, string name)
        {
            AppSteps.Do(app, "tap menu");
            AppSteps.Do(app, "tap Employees");
            AppSteps.Do(app, "wait " + name);
            var mark = AppSteps.Send(app, "tap " + name);
            AppSteps.WaitForPage(app, mark, EmployeeDetailsPage);
            AppSteps.Do(app, "wait Call");
        }

        /// <summary>
        /// Waits until the server has logged entries that match, on any session; returns their texts.
        /// </summary>
        private static List<string> WaitForLog(StubServer server, System.Func<string, bool> kind, System.Func<string, bool> text)
        {
            var deadline = System.DateTime.UtcNow.AddSeconds(20);
            while (true)
            {
                using var state = JsonDocument.Parse(server.SendAsync(HttpMethod.Get, "/stub/state").Result);
                var found = state.RootElement.GetProperty("Sessions").EnumerateArray()
                    .SelectMany(session => session.GetProperty("Log").EnumerateArray())
                    .Where(item => kind(item.GetProperty("Kind").GetString()) && text(item.GetProperty("Text").GetString() ?? ""))
                    .Select(item => item.GetProperty("Text").GetString())
                    .ToList();
                if (found.Count > 0 || System.DateTime.UtcNow > deadline)
                    return found;
                System.Threading.Thread.Sleep(200);
            }
        }
    }
}
