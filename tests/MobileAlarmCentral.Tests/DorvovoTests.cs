/*
 * End-to-end tests that drive the app process with text commands against a local StubServer,
 * covering the care-record login with its department choice, the service-recipient list, a
 * recipient's overview, messages, assessments and checklists. Each test starts a fresh server and
 * app, then reaches the care-record login page through SetUpWithDorvovo, either directly or
 * through LogInWithDepartment. Results are checked twice: in the printed page text returned by
 * AppSteps, and in the server's state, which is fetched as JSON from /stub/state and navigated by
 * Dorvovo, Checklist and CheckPointStatus. The helpers depend on each other's end pages: setup
 * ends on the login page, ChooseDepartment expects the department popup, and OpenChecklist builds
 * on OpenEva. Send returns a mark, an offset into app.Output, and later waits read only the output
 * after it.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// The DORVOVO care records, switched on in the first-run setup: the DORVOVO login with its
    /// department, the service recipients, their overview, messages, assessments, checklists and results.
    /// </summary>
    public class DorvovoTests
    {
        /// <summary>
        /// Printed pages begin with "== " and the page name, so WaitForScreen can recognise a page
        /// by these prefixes.
        /// </summary>
        private const string DorvovoLoginPage = "== MobileAlarmCentral.LoginPageDorvoVo";
        private const string DepartmentPopup = "== MobileAlarmCentral.DepartmentPopup";
        /// <summary>
        /// Department names as they appear in the popup. LogInWithDepartment always picks Floor1;
        /// only the first test picks Floor2.
        /// </summary>
        private const string Floor1 = "Solbakken 1. etasje";
        private const string Floor2 = "Solbakken 2. etasje";

        [Fact]
        public void LogsInToDorvovoAndChoosesADepartment()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUpWithDorvovo(app, server);

            // LogInToDorvovo returns the mark taken just before Log in was tapped, so only a popup
            // printed after that tap satisfies this wait.
            var screen = AppSteps.WaitForScreen(app, LogInToDorvovo(app, "dorvo", "dorvo-pw"), DepartmentPopup);
            Assert.Contains(Floor1, screen);
            ChooseDepartment(app, Floor2);

            // Eva lives on the first floor: for the second floor she is only a residence, opened as such.
            OpenFromMenu(app, "Service recipients", "Eva Hansen");
            // Send is used instead of Do because the page that follows is awaited from this mark.
            var mark = AppSteps.Send(app, "tap Eva Hansen");
            AppSteps.WaitForScreen(app, mark, "== MobileAlarmCentral.ResidentsZoneDetailsPage");
        }

        [Fact]
        public void BrowsesServiceRecipientsMergedWithResidences()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogInWithDepartment(app, server, "dorvo", "dorvo-pw");

            // Rom 202 is the last item in the list, so waiting for it ensures the whole list has
            // been printed before its order is checked.
            var screen = OpenFromMenu(app, "Service recipients", "Rom 202");
            // Recipients with a residence first, by life situation, then the residences with no recipient.
            AssertInOrder(screen, "\"Olav Berg\" | \"Rom 102\"", "\"Eva Hansen\" | \"Rom 101\"", "\"Kari Lund\" | \"Rom 201\"", "\"Rom 202\"");
            // This recipient is in the server data but must not appear in the list.
            Assert.DoesNotContain("Ingrid Dahl", screen);

            // Number returns the digits captured from the toolbar item's printed entry. Tapping
            // that item brings up the sort choice, which the next line answers.
            AppSteps.Do(app, "tap " + AppSteps.Number(screen, @"\[(\d+)\] toolbar"));
            screen = Do(app, "answer Name");
            // When sorted by name, the whole list is alphabetical, and the residence-only item
            // falls last because R comes after the other initials.
            AssertInOrder(screen, "\"Eva Hansen\"", "\"Kari Lund\"", "\"Olav Berg\"", "\"Rom 202\"");
            Assert.DoesNotContain("Ingrid Dahl", screen);
            // Each item keeps its zone: Kari Lund is known only as a residence, opened as such.
            var mark = AppSteps.Send(app, "tap Kari Lund");
            AppSteps.WaitForScreen(app, mark, "== MobileAlarmCentral.ResidentsZoneDetailsPage");
        }

        [Fact]
        public void ShowsTheOverviewOfAServiceRecipient()
        {
            using var server = new StubServer();
            // The message is written on the server before the app starts, so it is already there
            // when the overview loads.
            WriteMessageElsewhere(server, 1, "Eva har vondt i kneet.");
            using var app = new AppProcess();
            LogInWithDepartment(app, server, "dorvo", "dorvo-pw");

            var screen = OpenEva(app);
            Assert.StartsWith("== MobileAlarmCentral.ServiceRecipientDetailPage \"Eva Hansen\"", screen);
            Assert.Contains("\"Rom 101\"", screen);
            Assert.Contains("EPJ ID 1001", screen);
            // The messages load after the header, so the test waits for the text itself rather
            // than for the page.
            screen = Wait(app, "Eva har vondt i kneet.");
            // Today's message has to sit between the Today label and the Follow up label.
            AssertInOrder(screen, "Label \"Today\"", "Eva har vondt i kneet.", "Label \"Follow up\"");
            // One of the two checkpoints of the fall-risk assessment is done.
            Assert.Contains("item: \"Fallrisiko\" | \"50\"", screen);
            // No checkpoint of this assessment is done, so its percentage is 0.
            Assert.Contains("item: \"Ernæring\" | \"0\"", screen);
            // This older message is dated 2024-05-02, as the View all step below shows, so it is
            // not listed under Today.
            Assert.DoesNotContain("Eva har spist godt i dag.", screen);
        }

        [Fact]
        public void WritesAMessageAndReadsItBack()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogInWithDepartment(app, server, "dorvo", "dorvo-pw");
            OpenEva(app);

            var screen = Do(app, "tap Compose message");
            // The Editor's number is read from the compose screen that the previous tap printed.
            AppSteps.Do(app, $"type {AppSteps.Number(screen, @"\[(\d+)\] Editor")} Eva skal til frisør i morgen.");
            AppSteps.Do(app, "tap Save message");
            screen = Wait(app, "item: \"Eva skal til frisør i morgen.\"");
            Assert.StartsWith("== MobileAlarmCentral.ServiceRecipientDetailPage", screen);

            // The newest message is last in the server's Messages array. Its fields show what the
            // app sent: the recipient id, the same EPJ id as the overview, and the department.
            var message = Dorvovo(server).GetProperty("Messages").EnumerateArray().Last();
            Assert.Equal("Eva skal til frisør i morgen.", message.GetProperty("messageText").GetString());
            Assert.Equal(1, message.GetProperty("serviceRecipientId").GetInt32());
            Assert.Equal("1001", message.GetProperty("epjId").GetString());
            Assert.Equal(1, message.GetProperty("departmentId").GetInt32());
            Assert.StartsWith(DateTime.Today.ToString("yyyy-MM-dd"), message.GetProperty("date").GetString());

            AppSteps.Do(app, "tap View all");
            screen = Wait(app, "Eva har spist godt i dag.");
            // View all lists the new message before the older one.
            AssertInOrder(screen, "Eva skal til frisør i morgen.", "Eva har spist godt i dag.");
            AppSteps.Do(app, "tap Eva har spist godt i dag.");
            // Opening an existing message shows it read-only, with its own date and no Save
            // button.
            screen = Wait(app, "Editor \"Eva har spist godt i dag.\"");
            Assert.Contains("DatePicker 2024-05-02", screen);
            Assert.DoesNotContain("Save message", screen);
        }

        [Fact]
        public void OpensAnAssessmentAndPicksAChecklist()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogInWithDepartment(app, server, "dorvo", "dorvo-pw");
            OpenEva(app);

            AppSteps.Do(app, "tap Ernæring");
            var screen = Wait(app, "Vekt");
            Assert.StartsWith("== MobileAlarmCentral.AssesmentPage \"Ernæring\"", screen);
            // This date comes from the server's data for the assessment, not from today's date.
            Assert.Contains("Saturday, 01 June 2030", screen);
            // Each row: the name, the result type's icon, the checkpoints done, the arrow.
            Assert.Matches(@"item: ""Måltider"" \| ""[^""]*"" \| ""0/3""", screen);
            Assert.Matches(@"item: ""Vekt"" \| ""[^""]*"" \| ""0/1""", screen);

            AppSteps.Do(app, "tap Måltider");
            screen = Wait(app, "Middag");
            Assert.StartsWith("== MobileAlarmCentral.CheckListPage \"Måltider\"", screen);
            // The checkpoints appear in their server order, followed by the Add new result button.
            AssertInOrder(screen, "Frokost", "Lunsj", "Middag", "Add new result");
        }

        [Fact]
        public void FillsInAChecklist()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogInWithDepartment(app, server, "dorvo", "dorvo-pw");
            var screen = OpenChecklist(app, "Ernæring", "Måltider");

            // The pattern captures the number of the first CheckBox printed after the Frokost
            // item.
            AppSteps.Do(app, "toggle " + AppSteps.Number(screen, @"item: ""Frokost""\s*\[(\d+)\] CheckBox"));
            // WaitForServer polls because the app sends the check box change by itself, with no
            // page change to wait for.
            WaitForServer(() => CheckPointStatus(server, 101, 1001) == "Done");
            // The pattern skips the first CheckBox of the Lunsj row and captures the second one,
            // which marks the checkpoint as not applicable.
            AppSteps.Do(app, "toggle " + AppSteps.Number(screen, @"item: ""Lunsj""\s*\[\d+\] CheckBox[^\n]*\s*\[(\d+)\] CheckBox"));
            WaitForServer(() => CheckPointStatus(server, 101, 1002) == "NotApplicable");
            // The untouched checkpoint has to stay Pending.
            Assert.Equal("Pending", CheckPointStatus(server, 101, 1003));

            AppSteps.Do(app, "back");
            // The count is of the checkpoints done.
            screen = Wait(app, "1/3");
            Assert.Matches(@"item: ""Måltider"" \| ""[^""]*"" \| ""1/3""", screen);
        }

        [Fact]
        public void AddsAScoreToAChecklist()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogInWithDepartment(app, server, "dorvo", "dorvo-pw");
            OpenChecklist(app, "Ernæring", "Måltider");

            AppSteps.Do(app, "tap Add new result");
            var screen = Wait(app, "Add points");
            // The allowed score ranges appear in order under their heading.
            AssertInOrder(screen, "Possible score values", "\"0-3\"", "\"4-7\"", "\"8-10\"");
            // With the points entry still empty, Save starts out disabled.
            Assert.Contains("Button \"Save\" (disabled)", screen);
            // A score that is not a whole number can't be saved.
            var points = AppSteps.Number(screen, @"\[(\d+)\] Entry ""[^""]*"" hint ""Add points""");
            Assert.Contains("Button \"Save\" (disabled)", AppSteps.Do(app, $"type {points} 6.5"));
            AppSteps.Do(app, $"type {points} 6");
            AppSteps.Do(app, $"type {AppSteps.Number(screen, @"\[(\d+)\] Editor")} Spiser godt.");
            AppSteps.Do(app, "tap Save");

            // Back on the assessment, the checklist page is gone from the way back.
            screen = Wait(app, "| \"6\" |");
            Assert.StartsWith("== MobileAlarmCentral.AssesmentPage", screen);
            // checklistResults for checklist 101 holds the saved score, the comment and a color.
            // For a score of 6 the color is #FFA500.
            var result = Checklist(server, 101).GetProperty("checklistResults");
            Assert.Equal("6", result.GetProperty("score").GetString());
            Assert.Equal("Spiser godt.", result.GetProperty("comment").GetString());
            Assert.Equal("#FFA500", result.GetProperty("color").GetString());

            AppSteps.Do(app, "tap Måltider");
            screen = Wait(app, "Spiser godt.");
            // The checklist page now shows the last result: the score, the comment, then the AN
            // field.
            AssertInOrder(screen, "Last result", "\"6\"", "\"Spiser godt.\"", "\"AN\"");
        }

        [Fact]
        public void AddsAResultByPickingOptions()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogInWithDepartment(app, server, "dorvo", "dorvo-pw");
            OpenChecklist(app, "Fallrisiko", "Tiltak mot fall");

            AppSteps.Do(app, "tap Add new result");
            // The options list loads after the tap, so the test waits for one of the options to
            // appear.
            AppSteps.Do(app, "wait Sengehest");
            AppSteps.Do(app, "tap Rullator");
            AppSteps.Do(app, "tap Nattlys");
            AppSteps.Do(app, "tap Save");
            // One of the two checkpoints is now done, so the assessment row shows 1/2.
            AppSteps.Do(app, "wait 1/2");

            var options = Checklist(server, 103).GetProperty("checklistResults").GetProperty("selectedOptions")
                .EnumerateArray().Select(o => o.GetProperty("name").GetString()).ToArray();
            // Only the tapped options are stored, in the order they were tapped.
            Assert.Equal(new[] { "Rullator", "Nattlys" }, options);
            AppSteps.Do(app, "tap Tiltak mot fall");
            var screen = Wait(app, "Nattlys");
            AssertInOrder(screen, "Last result", "Label \"Rullator\"", "Label \"Nattlys\"");
            // An option that was not picked is not shown in the last result.
            Assert.DoesNotContain("Sengehest", screen);
        }

        [Fact]
        public void ARefusedDorvovoPasswordKeepsTheLoginAndSkippingOpensTheAppWithoutIt()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUpWithDorvovo(app, server);

            var screen = AppSteps.WaitForScreen(app, LogInToDorvovo(app, "dorvo", "wrong"), AppSteps.Alert);
            Assert.Contains("== Alert \"Login failed\"", screen);
            screen = Do(app, "answer Okay");
            Assert.StartsWith(DorvovoLoginPage, screen);
            // The newline right after the button text shows it is not marked "(disabled)", so the
            // login can be tried again.
            Assert.Contains("Button \"Log in\"\n", screen);

            var mark = AppSteps.Send(app, "tap Go to Veltelio Pocket without iKOS");
            // Skipping the care-record login still leads to the alarm list, through the location
            // question.
            DismissLocationQuestion(app, mark);
            AppSteps.Do(app, "tap menu");
            screen = Wait(app, "Residents");
            // Without that login, the menu has no Service recipients item.
            Assert.DoesNotContain("Service recipients", screen);
        }

        [Fact]
        public void AReadOnlyUserGetsItsOnlyDepartmentAndCannotWrite()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUpWithDorvovo(app, server);
            // This user has only one department, so after login the app goes straight to the alarm
            // list.
            var mark = LogInToDorvovo(app, "dorvo-read", "dorvo-read-pw");
            DismissLocationQuestion(app, mark);
            // Only the output after the login mark is searched for the popup.
            Assert.DoesNotContain(DepartmentPopup, app.Output.Substring(mark));

            OpenEva(app);
            AppSteps.Do(app, "tap Compose message");
            // The app refuses to compose a message and shows an error alert instead.
            var screen = Wait(app, "Access denied");
            Assert.Contains("== Alert \"Error\" ==\n  Access denied", screen);
            AppSteps.Do(app, "answer Okay");

            AppSteps.Do(app, "tap Ernæring");
            AppSteps.Do(app, "wait Måltider");
            AppSteps.Do(app, "tap Måltider");
            screen = Wait(app, "Middag");
            // app.Send and WaitFor are used directly because the toggle prints "is disabled"
            // rather than a new page.
            app.Send("toggle " + AppSteps.Number(screen, @"item: ""Frokost""\s*\[(\d+)\] CheckBox"));
            app.WaitFor("is disabled", 10);
            // The refused toggle never reaches the server, so the checkpoint stays Pending.
            Assert.Equal("Pending", CheckPointStatus(server, 101, 1001));
        }

        /// <summary>
        /// First run with the DORVOVO switch on and this server as the DORVOVO server, then the alarm server's login
        /// (one role, the tracker popup skipped); ends on the DORVOVO login page.
        /// </summary>
        private static void SetUpWithDorvovo(AppProcess app, StubServer server)
        {
            // Mark 0 searches the output from the start, because the setup page is the first thing
            // the app prints.
            AppSteps.WaitForScreen(app, 0, AppSteps.BasicSetupPage);
            AppSteps.Do(app, "type Server " + server.Host);
            // The toggle is found as the Switch whose next printed element is the DORVOVO login
            // label. Toggling it reveals the server Entry, so that Entry's number is read from the
            // new print.
            var screen = Do(app, "toggle " + AppSteps.Number(AppSteps.LastPrint(app.Output), @"\[(\d+)\] Switch off\s*\[\d+\] Label ""DORVOVO login"""));
            AppSteps.Do(app, $"type {AppSteps.Number(screen, @"\[(\d+)\] Entry ""[^""]*"" hint ""DORVOVO Server""")} {server.Host}");
            var mark = AppSteps.Send(app, "tap Save");
            AppSteps.WaitForScreen(app, mark, AppSteps.LoginPage);

            AppSteps.OpenPasswordForm(app);
            AppSteps.Do(app, "type Email bjorn");
            AppSteps.Do(app, "type Password bjorn-pw");
            mark = AppSteps.Send(app, "tap Sign in");
            // WaitForScreen returns whichever of the two pages is printed first. Each tracker
            // popup is skipped, and the wait starts again from the new mark until the care-record
            // login page comes up.
            while (!AppSteps.WaitForScreen(app, mark, DorvovoLoginPage, AppSteps.TrackerPopup).StartsWith(DorvovoLoginPage))
                mark = AppSteps.Send(app, "tap Skip");
        }

        /// <summary>
        /// Types the DORVOVO user and password and taps Log in; returns the mark from which the outcome is printed.
        /// </summary>
        private static int LogInToDorvovo(AppProcess app, string user, string password)
        {
            // Mark 0 accepts any print of the login page, including the one left by setup or by a
            // refused attempt.
            var screen = AppSteps.WaitForScreen(app, 0, DorvovoLoginPage);
            AppSteps.Do(app, $"type {AppSteps.Number(screen, @"\[(\d+)\] Entry ""[^""]*"" hint ""User name""")} {user}");
            AppSteps.Do(app, $"type {AppSteps.Number(screen, @"\[(\d+)\] Entry ""[^""]*"" hint ""Password""")} {password}");
            // The mark is taken before the tap, so callers can wait for the page, popup or alert
            // that follows.
            return AppSteps.Send(app, "tap Log in");
        }

        /// <summary>
        /// On the department popup: taps the department and Enter; ends on the alarm list.
        /// </summary>
        private static void ChooseDepartment(AppProcess app, string department)
        {
            AppSteps.Do(app, "tap " + department);
            var mark = AppSteps.Send(app, "tap ENTER");
            // Choosing a department leads to the alarm list, where the location question may come
            // up.
            DismissLocationQuestion(app, mark);
        }

        private static void LogInWithDepartment(AppProcess app, StubServer server, string user, string password)
        {
            SetUpWithDorvovo(app, server);
            // The popup is waited for first, so the department tap is not sent before the popup
            // exists.
            AppSteps.WaitForScreen(app, LogInToDorvovo(app, user, password), DepartmentPopup);
            ChooseDepartment(app, Floor1);
        }

        /// <summary>
        /// Waits for the alarm list; the role reports its position, so the app first explains why it asks for the
        /// location, which is dismissed here.
        /// </summary>
        private static void DismissLocationQuestion(AppProcess app, int mark)
        {
            // Either the alarm list or an alert may be printed first.
            var screen = AppSteps.WaitForScreen(app, mark, AppSteps.AlarmsPage, AppSteps.Alert);
            // If the first print is not the location question, the app is given 5 more seconds to
            // show it.
            if (!screen.Contains("Location permission header"))
            {
                mark = AppSteps.Send(app, "wait Location permission header 5");
                // "(no change)" ends the wait when the app prints no new page after the command.
                AppSteps.WaitForScreen(app, mark, "==", "(no change)");
                // "did not show" in the output means the question never came, so there is nothing
                // to dismiss.
                if (app.Output.Substring(mark).Contains("did not show"))
                    return;
            }
            // Answering the question must leave the alarm list on screen.
            Assert.StartsWith(AppSteps.AlarmsPage, Do(app, "answer Dismiss"));
        }

        /// <summary>
        /// Does the command; returns the page as printed last.
        /// </summary>
        private static string Do(AppProcess app, string command)
        {
            AppSteps.Do(app, command);
            // LastPrint takes the most recent page print from the whole output, so it reflects the
            // state after the command.
            return AppSteps.LastPrint(app.Output);
        }

        /// <summary>
        /// Waits until the page shows the text; returns the page as printed last.
        /// </summary>
        private static string Wait(AppProcess app, string text) => Do(app, "wait " + text);

        private static string OpenFromMenu(AppProcess app, string item, string text)
        {
            AppSteps.Do(app, "tap menu");
            AppSteps.Do(app, "tap " + item);
            // The caller's text marks that the opened page has finished loading.
            return Wait(app, text);
        }

        /// <summary>
        /// Opens Eva Hansen's overview from the service recipients and waits for her assessments.
        /// </summary>
        private static string OpenEva(AppProcess app)
        {
            OpenFromMenu(app, "Service recipients", "Eva Hansen");
            AppSteps.Do(app, "tap Eva Hansen");
            // The assessments load after the header, so the test waits for one of them to appear.
            return Wait(app, "Fallrisiko");
        }

        private static string OpenChecklist(AppProcess app, string assessment, string checklist)
        {
            OpenEva(app);
            AppSteps.Do(app, "tap " + assessment);
            Wait(app, checklist);
            AppSteps.Do(app, "tap " + checklist);
            // The checklist page is ready once its Add new result button appears.
            return Wait(app, "Add new result");
        }

        /// <summary>
        /// A colleague writes a message today about the recipient through the DORVOVO API.
        /// </summary>
        private static void WriteMessageElsewhere(StubServer server, int recipientId, string text)
        {
            // The server is called directly over HTTP, apart from the app: it logs in to get a
            // bearer token, then PUTs the message.
            using var http = new HttpClient();
            var login = http.PostAsync($"https://{server.Host}/clientapi/Members/authentication",
                new StringContent("{\"UserName\":\"dorvo\",\"Password\":\"dorvo-pw\"}", Encoding.UTF8, "application/json")).Result;
            // EnsureSuccessStatusCode throws on a refused login, which fails the calling test.
            var token = JsonDocument.Parse(login.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result).RootElement.GetProperty("token").GetString();
            var request = new HttpRequestMessage(HttpMethod.Put, $"https://{server.Host}/clientapi/Dorvovo/Message")
            {
                Content = new StringContent(JsonSerializer.Serialize(new { serviceRecipientId = recipientId, messageText = text, date = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") }), Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            http.SendAsync(request).Result.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Every call fetches and parses the whole state again, so each read sees the server's
        /// current data.
        /// </summary>
        private static JsonElement Dorvovo(StubServer server) =>
            JsonDocument.Parse(server.SendAsync(HttpMethod.Get, "/stub/state").Result).RootElement.GetProperty("Data").GetProperty("Dorvovo");

        /// <summary>
        /// First throws if no checklist has this id.
        /// </summary>
        private static JsonElement Checklist(StubServer server, int id) =>
            Dorvovo(server).GetProperty("Checklists").EnumerateArray().First(c => c.GetProperty("id").GetInt32() == id);

        /// <summary>
        /// This returns the status string of one checkpoint, for example "Pending", "Done" or
        /// "NotApplicable".
        /// </summary>
        private static string CheckPointStatus(StubServer server, int checklistId, int checkPointId) =>
            Checklist(server, checklistId).GetProperty("checkPoints").EnumerateArray()
                .First(p => p.GetProperty("id").GetInt32() == checkPointId).GetProperty("checkPointStatus").GetString();

        /// <summary>
        /// The app sends a check box's change on its own; waits until the server holds it.
        /// </summary>
        private static void WaitForServer(Func<bool> condition)
        {
            // With a 10-second deadline and 200 ms sleeps, the condition is checked about 50 times
            // before the assert fails.
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "The server did not get the change.");
                System.Threading.Thread.Sleep(200);
            }
        }

        /// <summary>
        /// This checks that each text occurs in the screen after the previous one. A text that is
        /// missing makes IndexOf return -1, which never exceeds the last position, so the check
        /// fails.
        /// </summary>
        private static void AssertInOrder(string screen, params string[] texts)
        {
            var at = -1;
            foreach (var text in texts)
            {
                // Each search starts one character past the previous match. For "xAyB" with texts
                // "A" and "B": A is found at 1, then B is searched for from 2 and found at 3.
                var next = screen.IndexOf(text, at + 1, StringComparison.Ordinal);
                Assert.True(next > at, $"\"{text}\" is not where it should be:\n{screen}");
                at = next;
            }
        }
    }
}
