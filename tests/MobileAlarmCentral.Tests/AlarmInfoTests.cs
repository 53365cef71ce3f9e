/*
 * Runs the app as a process against a stub server and checks what it shows and sends for an alarm
 * and for the alarm history. Each test starts its own StubServer and AppProcess, logs in as anna
 * through AppSteps, and then sends text commands such as wait, tap, type and answer; Do returns
 * the screen the app printed, whose first line names the page or alert after "==". Alarms and
 * their moves are raised by posting JSON to the server's /stub endpoints, and /stub/state is read
 * back to see what the app sent. Where an effect shows only in the app's output, Send gives a mark
 * into Output and only the text after it is checked, so output from earlier steps cannot satisfy
 * the check.
 */
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// An alarm's pictures, its place on the map and its address, its descriptions and rule set, its
    /// resident, a wrong position report, and the alarm history.
    /// </summary>
    public class AlarmInfoTests
    {
        /// <summary>
        /// The header of an alarm's details page; the steps that must end back on that page check
        /// that the screen starts with it.
        /// </summary>
        private const string AlarmDetailsPage = "== MobileAlarmCentral.AlarmDetailsPage";
        /// <summary>
        /// Zone ids posted to the stub server to raise alarms; the tests then look for the alarms
        /// under the names Rom 101 and Rom 202.
        /// </summary>
        private const string Rom101 = "20000000-0000-4000-8000-000000000101";
        private const string Rom202 = "20000000-0000-4000-8000-000000000202";

        [Fact]
        public void AlarmPictureIsShownWithItsTime()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            OpenAlarm(app, "Rom 102");

            // The tap comes only after the View picture button is on screen.
            AppSteps.Do(app, "wait View picture");
            AppSteps.Do(app, "tap View picture");
            // The caption and the segment come only once the picture has been downloaded.
            var screen = AppSteps.Do(app, "wait Picture from the event");
            Assert.StartsWith("== MobileAlarmCentral.AttachmentsPage \"View picture\"", screen);
            Assert.Contains("\"Picture from the event 09:00, 02. May.\"", screen);
            Assert.Contains("\"Kamera Rom 102\"", screen);
        }

        [Fact]
        public void GpsAlarmIsShownOnTheMapChosenAmongItsLocations()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            // Wait() makes the alarm exist before the list is searched for it; its coordinates
            // come back in the geo: address checked at the end of the test.
            server.SendAsync(HttpMethod.Post, "/stub/alarms",
                $"{{\"zoneId\":\"{Rom101}\",\"typeCode\":\"GpsTrackingAlarm\",\"latitude\":59.9127,\"longitude\":10.7461}}").Wait();
            OpenAlarm(app, "Rom 101");

            // The GPS position and the resident's tracker: the user picks one. A tap beside the list picks none.
            var screen = AppSteps.Do(app, "tap Map");
            Assert.Contains("\"See position\"", screen);
            Assert.Contains("Eva Hansen", screen);
            // The tap on the BoxView behind the list closes the chooser, and the screen is the
            // alarm's details page again, not a map.
            Assert.StartsWith(AlarmDetailsPage, AppSteps.Do(app, "tap " + AppSteps.Number(screen, Regex.Escape("BoxView (tap)"))));
            // The chooser is opened again to pick the GPS position this time.
            AppSteps.Do(app, "tap Map");
            screen = AppSteps.Do(app, "tap Outdoor GPS position");
            Assert.StartsWith("== MobileAlarmCentral.MapPage \"Map\"", screen);
            Assert.Contains("WebView \"(html)\"", screen);

            // The route button gives the alarm's position to the phone's map app.
            var mark = AppSteps.Send(app, "tap " + AppSteps.Number(screen, "BadgeView"));
            // The assertion below runs only after the app has printed that it opened something.
            app.WaitFor("(the app opened");
            Assert.Contains("(the app opened geo:59.9127,10.7461?q=59.9127,10.7461(Rom 101))", app.Output.Substring(mark));
        }

        [Fact]
        public void MapFollowsTheAlarmWhenItMoves()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            // Result is read so that the EventId the server gives the alarm can address the
            // position update below.
            var raised = server.SendAsync(HttpMethod.Post, "/stub/alarms",
                $"{{\"zoneId\":\"{Rom202}\",\"typeCode\":\"GpsTrackingAlarm\",\"latitude\":59.9127,\"longitude\":10.7461}}").Result;
            var eventId = JsonDocument.Parse(raised).RootElement.GetProperty("EventId").GetString();
            OpenAlarm(app, "Rom 202");
            // Its only location is the GPS position, so the map opens at once.
            var screen = AppSteps.Do(app, "tap Map");
            Assert.StartsWith("== MobileAlarmCentral.MapPage", screen);

            // The map asks for the alarm's position every 10 s.
            server.SendAsync(HttpMethod.Post, $"/stub/alarms/{eventId}/position", "{\"latitude\":59.95,\"longitude\":10.8}").Wait();
            // 12 s covers one 10 s poll with 2 s to spare, so the map has fetched the new position
            // before the route button is tapped.
            System.Threading.Thread.Sleep(12000);
            var mark = AppSteps.Send(app, "tap " + AppSteps.Number(screen, "BadgeView"));
            app.WaitFor("(the app opened");
            // The moved coordinates, not the raised ones, show that the map took the new position.
            Assert.Contains("(the app opened geo:59.95,10.8?q=59.95,10.8(Rom 202))", app.Output.Substring(mark));
        }

        [Fact]
        public void AlarmWithoutPositionOpensItsAddressInTheMapApp()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            // A fire alarm is posted with no latitude or longitude, so the only way to the map is
            // the building's address.
            server.SendAsync(HttpMethod.Post, "/stub/alarms", $"{{\"zoneId\":\"{Rom202}\",\"typeCode\":\"FireAlarm\"}}").Wait();
            OpenAlarm(app, "Rom 202");

            // The button comes once the building's address has been fetched.
            AppSteps.Do(app, "wait See position");
            var mark = AppSteps.Send(app, "tap See position");
            app.WaitFor("(the app opened");
            // The placemark's parts are joined with ", " and escaped as one query, which is where
            // each %2C comes from.
            Assert.Contains("(the app opened geo:0,0?q=Solbakkveien 1 %2C Oslo%2C 0101%2C Norge)", app.Output.Substring(mark));
        }

        [Fact]
        public void AlarmDescriptionsAndRuleSetAreShown()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            OpenAlarm(app, "Rom 102");
            // The descriptions come with the alarm's details.
            AppSteps.Do(app, "wait Descriptions");

            // The descriptions open as a list, and Close returns to the same details page.
            var screen = AppSteps.Do(app, "tap Descriptions");
            Assert.Contains("item: \"Pasientsignal fra Rom 102.\"", screen);
            screen = AppSteps.Do(app, "tap Close");
            Assert.StartsWith(AlarmDetailsPage, screen);

            // The rule set comes as an alert, not as a page.
            screen = AppSteps.Do(app, "tap Rule sets");
            Assert.Contains("== Alert \"Rule sets\"", screen);
            Assert.Contains("PatientSignalAlarm in Rom 102: sent to every employee on duty at the site", screen);
        }

        [Fact]
        public void ResidentOfAnAlarmIsShownAndPhoned()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            var screen = OpenAlarm(app, "Rom 102");

            // Regex.Escape keeps the quotes and the parentheses of the line literal in the
            // pattern.
            AppSteps.Do(app, "tap " + AppSteps.Number(screen, Regex.Escape("Label \"Olav Berg\" (tap)")));
            // The page is checked only after the phone number is on screen.
            screen = AppSteps.Do(app, "wait +4790000102");
            Assert.StartsWith("== MobileAlarmCentral.ResidentDetailsPage \"Olav Berg\"", screen);
            // The value label follows its heading on the next screen line, whatever number that
            // line has.
            Assert.Matches("Label \"EPJ ID\"\\s*\\n\\s*\\[\\d+\\] Label \"1002\"", screen);
            Assert.Contains("Label \"Rom 102\"", screen);

            // The first tap asks the phone for the right to call; the next one calls.
            var mark = AppSteps.Send(app, "tap +4790000102");
            // The first tap ends either in a call or in a screen or (no change) while the right is
            // asked for.
            AppSteps.WaitForScreen(app, mark, "==", "(no change)");
            // A second tap is sent only when the first one did not call, so a phone that already
            // has the right is not made to call twice.
            if (!app.Output.Substring(mark).Contains("(the app opened"))
                mark = AppSteps.Send(app, "tap +4790000102");
            app.WaitFor("(the app opened");
            Assert.Contains("(the app opened android.intent.action.CALL tel:+4790000102)", app.Output.Substring(mark));
        }

        [Fact]
        public void WrongPositionReportReachesTheServer()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            OpenAlarm(app, "Rom 102");

            var screen = AppSteps.Do(app, "tap Report wrong position");
            Assert.StartsWith("== MobileAlarmCentral.ReportWrongPosition", screen);
            AppSteps.Do(app, "type Room Rom 101");
            // The next step waits for the toast's text instead of for a screen.
            AppSteps.Send(app, "tap Send report");
            // The page closes and a toast tells that the report was sent.
            screen = AppSteps.Do(app, "wait Wrong position reported");
            Assert.Contains("== Alert ==\n  Wrong position reported", screen);
            // Dismissing the toast leaves the alarm's details page on screen.
            Assert.StartsWith(AlarmDetailsPage, AppSteps.Do(app, "answer OK"));

            // The report is a trace the app sends to its client record.
            using var state = JsonDocument.Parse(server.SendAsync(HttpMethod.Get, "/stub/state").Result);
            // Sessions whose Log is not an array are skipped; each trace's Text is JSON of its own
            // and is parsed again, and Single fails the test when there are no such reports or
            // more than one.
            var report = state.RootElement.GetProperty("Sessions").EnumerateArray()
                .Where(session => session.GetProperty("Log").ValueKind == JsonValueKind.Array)
                .SelectMany(session => session.GetProperty("Log").EnumerateArray())
                .Where(entry => entry.GetProperty("Kind").GetString() == "trace")
                .Select(entry => JsonDocument.Parse(entry.GetProperty("Text").GetString()).RootElement)
                .Single(trace => trace.GetProperty("Title").GetString() == "wrong position reported");
            Assert.Equal("alarm", report.GetProperty("Details").GetString());
            Assert.Equal("Rom 102", report.GetProperty("Properties").GetProperty("Trigger Zone Name").GetString());
            Assert.Equal("Rom 101", report.GetProperty("Properties").GetProperty("User Input Zone").GetString());

            // With the server gone, the report fails, and the app says only that.
            AppSteps.Do(app, "tap Report wrong position");
            AppSteps.Do(app, "type Room Rom 101");
            // The server is disposed after the form is filled but before it is sent, so only the
            // submit fails.
            server.Dispose();
            AppSteps.Send(app, "tap Send report");
            Assert.Contains("== Alert ==\n  Something went wrong while submitting.", AppSteps.Do(app, "wait Something went wrong while submitting."));
            AppSteps.Do(app, "answer OK");
            // After the failure the success toast must not come: this wait has to end in "did not
            // show".
            var mark = AppSteps.Send(app, "wait Wrong position reported 5");
            AppSteps.WaitForScreen(app, mark, "==", "(no change)");
            Assert.Contains("did not show", app.Output.Substring(mark));
        }

        [Fact]
        public void PastAlarmIsShownWithWhoHandledItAndItsJournal()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");

            AppSteps.Do(app, "tap menu");
            // The history is reached through the menu.
            AppSteps.Do(app, "tap Alarm history");
            var screen = AppSteps.Do(app, "wait Rom 101 20");
            Assert.StartsWith("== MobileAlarmCentral.AlarmsHistoryPage", screen);
            Assert.Contains("\"Rom 102\"", screen);

            // The pattern picks the AlarmView whose second text is "Rom 101", whatever its first
            // text is.
            AppSteps.Do(app, "tap " + AppSteps.Number(screen, "AlarmView \\(tap\\): \"[^\"]*\" \\| \"Rom 101\""));
            screen = AppSteps.Do(app, "wait by Bjørn Lie");
            Assert.StartsWith("== MobileAlarmCentral.AlarmHistoryDetailsPage", screen);
            Assert.Matches("Label \"Accepted by\"\\s*\\n\\s*\\[\\d+\\] Label \"Bjørn Lie\"", screen);
            Assert.Matches("Label \"Journal\"\\s*\\n\\s*\\[\\d+\\] Label \"01.05.2024 20:12 by Bjørn Lie\"", screen);
            Assert.Contains("Button \"Write journal\"", screen);

            // The past alarm at the top of its own page opens nothing more.
            Assert.Contains("(no change)", Tap(app, AppSteps.Number(screen, "AlarmView")));
        }

        /// <summary>
        /// On the alarm list: waits for the alarm of the zone, taps it and waits for its details page.
        /// </summary>
        private static string OpenAlarm(AppProcess app, string zone)
        {
            var screen = AppSteps.Do(app, $"wait {zone} 20");
            // The closing quote after the zone in the pattern keeps a zone whose name only starts
            // with this one from matching.
            AppSteps.Do(app, "tap " + AppSteps.Number(screen, "AlarmView \\(tap\\): [^\\n]*\"" + zone + "\""));
            // The Deactivate button shows that the details page is open.
            return AppSteps.Do(app, "wait Deactivate");
        }

        /// <summary>
        /// Taps the line and returns what the app printed after it.
        /// </summary>
        private static string Tap(AppProcess app, string line)
        {
            // The mark is a position in Output, so Substring below keeps only what the tap
            // printed.
            var mark = AppSteps.Send(app, "tap " + line);
            // Returns when either a new screen header or (no change) has appeared after the mark.
            AppSteps.WaitForScreen(app, mark, "==", "(no change)");
            return app.Output.Substring(mark);
        }
    }
}
