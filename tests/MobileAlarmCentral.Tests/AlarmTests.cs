/*
 * Drives the app process through the alarm flows and checks both what the app's screen shows and
 * what StubServer's state records. Each test starts its own StubServer and AppProcess, which are
 * disposed when the test ends, and logs in through LogIn. It then sends text commands through
 * AppSteps; the mark that Send returns is handed to the following WaitForScreen. Server-side
 * changes go through the /stub endpoints: RaiseAsync creates an alarm, EventAsync reads one event
 * out of /stub/state, and WaitForStateAsync polls that event. Every wait polls against a deadline
 * because both the screen and the server change asynchronously.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// The live alarm list, the alarm details, accept, reject,
    /// presence, deactivation and the journal, driven on the phone against the server stand-in.
    /// </summary>
    public class AlarmTests
    {
        /// <summary>
        /// Zone id that RaiseAsync uses to raise a new alarm; the tests read the Rom 101 row as
        /// appearing only once that alarm exists.
        /// </summary>
        private const string Room101 = "20000000-0000-4000-8000-000000000101";
        /// <summary>
        /// Zone id used to raise a patient-signal alarm whose journal the server refuses.
        /// </summary>
        private const string Room201 = "20000000-0000-4000-8000-000000000201";
        /// <summary>
        /// Event id of the Rom 102 alarm that is already on the server when a test starts; the
        /// tests open Rom 102 without raising it and look it up with EventAsync.
        /// </summary>
        private const string Room102Alarm = "ee000000-0000-4000-8000-000000000001";
        /// <summary>
        /// User id that the server must record as the one who accepted or rejected, which is the
        /// user LogIn signs in.
        /// </summary>
        private const string Bjorn = "e0000000-0000-4000-8000-000000000002";
        /// <summary>
        /// Header that the screen must start with after an alarm row is tapped, before its buttons
        /// are looked for.
        /// </summary>
        private const string DetailsPage = "== MobileAlarmCentral.AlarmDetailsPage";

        [Fact]
        public async Task TheAlarmListFollowsTheServer()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server);
            // Waiting for the existing Rom 102 row first makes sure the list has loaded, so the
            // new Rom 101 row shows up as an update.
            AppSteps.Do(app, "wait Rom 102 20");

            var eventId = await RaiseAsync(server, Room101, "GeneralAlarm");
            var screen = WaitFor(app, "Rom 101", 30);
            Assert.Contains("Eva Hansen", screen);

            // Closing the alarm on the server must remove only its row; Rom 102 staying proves
            // that the list was updated rather than emptied.
            await server.SendAsync(HttpMethod.Post, "/stub/alarms/" + eventId + "/close");
            screen = WaitUntil(app, s => !s.Contains("Rom 101"), 30);
            Assert.Contains("Rom 102", screen);
        }

        [Fact]
        public void TheAlarmDetailsShowTheAlarmAndItsRules()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server);

            // The Deactivate button is the sign that the details have loaded far enough to check
            // their labels.
            var screen = OpenAlarm(app, "Rom 102", "Deactivate");
            Assert.Contains("Label \"Nurse call\"", screen);
            Assert.Contains("Label \"Olav Berg\" (tap)", screen);
            Assert.Contains("Label \"Alarmknapp Rom 102\"", screen);
            Assert.Contains("Button \"Accept\"", screen);
            // The label after "Accepted by" (one line further on, with its bracketed index) must
            // read "Not accepted", so the alarm starts out unaccepted.
            Assert.Matches("Label \"Accepted by\"\\s*\\n\\s*\\[\\d+\\] Label \"Not accepted\"", screen);

            var mark = AppSteps.Send(app, "tap Rule sets");
            // Rule sets opens an alert listing the alarm's rules; it has to be answered before
            // Help can be tapped on the page.
            screen = AppSteps.WaitForScreen(app, mark, "== Alert");
            Assert.Contains("PatientSignalAlarm in Rom 102", screen);
            AppSteps.Do(app, "answer OK");

            // The page's help opens the article on handling alarms.
            screen = AppSteps.Do(app, "tap Help");
            Assert.StartsWith("== MobileAlarmCentral.HelpWebViewPage \"Handling alarms\"", screen);
        }

        [Fact]
        public async Task AcceptingAnAlarmChangesItOnTheServer()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server);
            // Accept is tapped only once its button is on screen; an earlier tap would find
            // nothing to press.
            OpenAlarm(app, "Rom 102", "Accept");

            AppSteps.Do(app, "tap Accept");

            // The accepter's name appearing on the page is the sign that the accept went through;
            // the button must also be gone.
            var screen = WaitFor(app, "Bjørn Lie", 15);
            Assert.DoesNotContain("Button \"Accept\"", screen);
            var alarm = await EventAsync(server, Room102Alarm);
            Assert.Equal(Bjorn, alarm.GetProperty("AcceptedByUserId").GetString());
            // Accepting must leave the alarm active; only deactivation ends it.
            Assert.True(alarm.GetProperty("Active").GetBoolean());
        }

        [Fact]
        public async Task RejectingAnAlarmShowsTheNoticeAndRecordsIt()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server);
            OpenAlarm(app, "Rom 102", "Reject");

            var mark = AppSteps.Send(app, "tap Reject");
            var screen = AppSteps.WaitForScreen(app, mark, "== MobileAlarmCentral.AlarmRejectedPage");
            Assert.Contains("The alarm was rejected.", screen);
            // The notice closes itself and the list is shown again.
            AppSteps.WaitForScreen(app, mark, AppSteps.AlarmsPage);

            // Single() requires exactly one response status on the event, so a duplicate or
            // missing record fails the test.
            var status = (await EventAsync(server, Room102Alarm)).GetProperty("ResponseStatus").EnumerateArray().Single();
            Assert.Equal(Bjorn, status.GetProperty("UserId").GetString());
            // RejectedTimeUtc must be a string, not null, which shows the entry is a rejection.
            Assert.Equal(JsonValueKind.String, status.GetProperty("RejectedTimeUtc").ValueKind);
        }

        [Fact]
        public async Task MarkingPresentThenAssistanceThenEmergencyCallChangesTheAlarm()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server);
            OpenAlarm(app, "Rom 102", "Present");

            var mark = AppSteps.Send(app, "tap Present");
            AppSteps.WaitForScreen(app, mark, "== Alert \"Present marking in Rom 102\"");
            mark = AppSteps.Send(app, "answer Yes, mark present");
            // The app starts over on the alarm list.
            AppSteps.WaitForScreen(app, mark, AppSteps.AlarmsPage, AppSteps.Alert);
            AppSteps.AnswerLocationQuestion(app, "Allow");
            Assert.Equal("Present", (await EventAsync(server, Room102Alarm)).GetProperty("StateCode").GetString());

            // Assistance is reached by reopening the alarm from the list, because marking present
            // sent the app back to the list.
            OpenAlarm(app, "Rom 102", "Assistance");
            AppSteps.Do(app, "tap Assistance");
            await WaitForStateAsync(server, Room102Alarm, "Assistance");

            // The emergency call is tapped on the same details page, right after Assistance
            // reached the server.
            AppSteps.Do(app, "tap Emergency call");
            await WaitForStateAsync(server, Room102Alarm, "EmergencyCall");
        }

        [Fact]
        public async Task DeactivatingAnAlarmNeedsAReasonAndASolution()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server);
            var eventId = await RaiseAsync(server, Room101, "GeneralAlarm");
            // The new row must be in the list before OpenAlarm can tap it.
            AppSteps.Do(app, "wait Rom 101 30");
            OpenAlarm(app, "Rom 101", "Deactivate");

            var mark = AppSteps.Send(app, "tap Deactivate");
            AppSteps.WaitForScreen(app, mark, "== Alert \"Confirm deactivation\"");
            mark = AppSteps.Send(app, "answer Yes, deactivate");
            AppSteps.WaitForScreen(app, mark, "== MobileAlarmCentral.AddDeactivationDetailsPage");

            // Nothing chosen: refused, nothing sent.
            var screen = AppSteps.Do(app, "tap Deactivate");
            Assert.Contains("Must be chosen", screen);
            // The refused tap must not have deactivated anything on the server.
            Assert.True((await EventAsync(server, eventId)).GetProperty("Active").GetBoolean());

            // The typed values reach the server as they are: OpenReason "1" and CloseSolution "0"
            // are checked below.
            AppSteps.Do(app, "type Reason 1");
            AppSteps.Do(app, "type Solution 0");
            mark = AppSteps.Send(app, "tap Deactivate");
            // A general alarm asks for no journal: the details close on the list, where the alarm goes.
            AppSteps.WaitForScreen(app, mark, AppSteps.AlarmsPage);
            // The list page can appear before the closed alarm leaves it, so the list is shown
            // again until the row is gone.
            WaitUntil(app, s => s.StartsWith(AppSteps.AlarmsPage) && !s.Contains("Rom 101"), 30);

            var alarm = await EventAsync(server, eventId);
            Assert.False(alarm.GetProperty("Active").GetBoolean());
            Assert.Equal("Inactive", alarm.GetProperty("StateCode").GetString());
            Assert.Equal("1", alarm.GetProperty("OpenReason").GetString());
            Assert.Equal("0", alarm.GetProperty("CloseSolution").GetString());
        }

        [Fact]
        public async Task AJournalEntryWrittenAfterDeactivatingIsStoredOnTheServer()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server);

            // Rom 102 is an alarm whose deactivation leads on to the journal page.
            DeactivateToJournal(app, "Rom 102");
            AppSteps.Do(app, "type 2 Olav was fine");
            var mark = AppSteps.Send(app, "tap Send");
            // The journal page stays open after Send until the server confirms, which is awaited
            // next.
            AppSteps.WaitForScreen(app, mark, "== MobileAlarmCentral.AddJournalPage");
            AppSteps.Do(app, "wait Journal recorded 15");

            var journal = (await EventAsync(server, Room102Alarm)).GetProperty("Journals").EnumerateArray().Single();
            Assert.Equal("Olav was fine", journal.GetProperty("Text").GetString());
            // Category and resident come from the alarm itself; the test only types the text.
            Assert.Equal("PatientSignal", journal.GetProperty("Category").GetString());
            Assert.Equal("d0000000-0000-4000-8000-000000000002", journal.GetProperty("ResidentUserId").GetString());
            // After the confirmation the journal page closes by itself.
            AppSteps.WaitForScreen(app, mark, AppSteps.AlarmsPage);
        }

        [Fact]
        public async Task AJournalForAResidentWithoutCareRecordOffersToTryAgainOrExit()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server);
            // A patient-signal alarm is raised here because its deactivation leads to the journal,
            // which this resident cannot take.
            var eventId = await RaiseAsync(server, Room201, "PatientSignalAlarm");
            AppSteps.Do(app, "wait Rom 201 30");

            DeactivateToJournal(app, "Rom 201");
            AppSteps.Do(app, "type 2 Kari was fine");
            var mark = AppSteps.Send(app, "tap Send");
            var screen = AppSteps.WaitForScreen(app, mark, AppSteps.Alert);
            Assert.Contains("The user is not connected to the EPR.", screen);

            mark = AppSteps.Send(app, "answer Exit");
            AppSteps.WaitForScreen(app, mark, AppSteps.AlarmsPage);
            // Choosing Exit must leave the event with no journal at all.
            Assert.Empty((await EventAsync(server, eventId)).GetProperty("Journals").EnumerateArray());
        }

        [Fact]
        public async Task TheDetailsCloseWhenTheAlarmIsClosedOnTheServer()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server);
            OpenAlarm(app, "Rom 102", "Deactivate");

            // The alarm is closed on the server while its details are open, so the app has to
            // leave the page by itself.
            await server.SendAsync(HttpMethod.Post, "/stub/alarms/" + Room102Alarm + "/close");

            WaitUntil(app, s => s.StartsWith(AppSteps.AlarmsPage), 30);
            // Rom 102 is the only active alarm at the start, so closing it leaves the list empty.
            Assert.Contains("No active alarms", WaitFor(app, "No active alarms", 10));
        }

        /// <summary>
        /// The first-run setup and bjorn's login: a nurse, who may handle every state of an alarm.
        /// </summary>
        private static void LogIn(AppProcess app, StubServer server)
        {
            // Every test in this class runs as this user, whose id is the Bjorn constant.
            AppSteps.SetUpAndLogIn(app, server, "bjorn", "bjorn-pw");
        }

        /// <summary>
        /// Waits until the page shows the text; returns the page.
        /// </summary>
        private static string WaitFor(AppProcess app, string text, int seconds)
        {
            // The wait command only blocks; show is needed to return the screen as it is now.
            AppSteps.Do(app, $"wait {text} {seconds}");
            return AppSteps.Do(app, "show");
        }

        /// <summary>
        /// Taps the alarm's row and waits until its details have loaded far enough to show the button.
        /// </summary>
        private static string OpenAlarm(AppProcess app, string room, string button)
        {
            // Tap the row, wait for the details header, then wait for the button, because the page
            // opens before its content has loaded.
            var mark = AppSteps.Send(app, "tap " + room);
            AppSteps.WaitForScreen(app, mark, DetailsPage);
            return WaitFor(app, button, 15);
        }

        /// <summary>
        /// Deactivates the alarm with the first reason and solution; ends on the journal page it leads to.
        /// </summary>
        private static void DeactivateToJournal(AppProcess app, string room)
        {
            OpenAlarm(app, room, "Deactivate");
            var mark = AppSteps.Send(app, "tap Deactivate");
            AppSteps.WaitForScreen(app, mark, "== Alert \"Confirm deactivation\"");
            mark = AppSteps.Send(app, "answer Yes, deactivate");
            AppSteps.WaitForScreen(app, mark, "== MobileAlarmCentral.AddDeactivationDetailsPage");
            // Reason and solution 0 are the first choices; without both the page refuses, as the
            // deactivation test shows.
            AppSteps.Do(app, "type Reason 0");
            AppSteps.Do(app, "type Solution 0");
            mark = AppSteps.Send(app, "tap Deactivate");
            AppSteps.WaitForScreen(app, mark, "== MobileAlarmCentral.AddJournalPage");
        }

        /// <summary>
        /// Shows the page again until it matches; returns that screen.
        /// </summary>
        private static string WaitUntil(AppProcess app, Func<string, bool> isShown, int seconds)
        {
            // The screen is checked at least once, including after the deadline has passed, and
            // the last screen is put into the timeout message.
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                var screen = AppSteps.Do(app, "show");
                if (isShown(screen))
                    return screen;
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("The page did not change as expected:\n" + screen);
                // Polls once a second; each show is a round trip to the app process.
                Thread.Sleep(1000);
            }
        }

        private static async Task<string> RaiseAsync(StubServer server, string zoneId, string typeCode)
        {
            // The JSON is built by concatenation, so the zone id and type code must contain no
            // quotes.
            var raised = await server.SendAsync(HttpMethod.Post, "/stub/alarms", "{\"zoneId\":\"" + zoneId + "\",\"typeCode\":\"" + typeCode + "\"}");
            return JsonDocument.Parse(raised).RootElement.GetProperty("EventId").GetString();
        }

        private static async Task<JsonElement> EventAsync(StubServer server, string eventId)
        {
            // The whole server state is fetched and the event picked by EventId; First throws if
            // the event is absent.
            using var state = JsonDocument.Parse(await server.SendAsync(HttpMethod.Get, "/stub/state"));
            // Clone() keeps the element usable after the using statement disposes the JsonDocument
            // it came from.
            return state.RootElement.GetProperty("Data").GetProperty("Events").EnumerateArray()
                .First(e => e.GetProperty("EventId").GetString() == eventId).Clone();
        }

        private static async Task WaitForStateAsync(StubServer server, string eventId, string stateCode)
        {
            // Polls every 500 ms for up to 15 s; the final Assert.Equal reports the last state
            // seen if the wanted one never came.
            var deadline = DateTime.UtcNow.AddSeconds(15);
            string current;
            while ((current = (await EventAsync(server, eventId)).GetProperty("StateCode").GetString()) != stateCode && DateTime.UtcNow < deadline)
                await Task.Delay(500);
            Assert.Equal(stateCode, current);
        }
    }
}
