/*
 * End-to-end tests for first-run setup, restart with a stored login, the different ways to log in,
 * choosing a site, role and tracker, forgot password, the menu, log off, diagnostics and the
 * start-up location question. AppSteps is imported statically, so Do, Send, WaitForPage, Number
 * and the page constants are used without a prefix. To test a second start, a test keeps the first
 * AppProcess's DataFolder and passes it to a new AppProcess after the first one is disposed. The
 * server's sessions, devices and data are checked by parsing /stub/state with Sessions and Data.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static MobileAlarmCentral.Tests.AppSteps;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// First-run setup, resume, login (password, location code, single sign-on), site and role, tracker at
    /// login, forgot password, the menu, log off, diagnostics and the start-up permission question.
    /// </summary>
    public class LoginTests
    {
        /// <summary>
        /// Fixed identifiers from the server's data. They are compared with a session's UserId,
        /// SelectedGroups or SiteId and with a device's DeviceId.
        /// </summary>
        private const string AnnaId = "e0000000-0000-4000-8000-000000000001";
        private const string Sykepleier = "60000000-0000-4000-8000-000000000001";
        private const string Fjelltun = "5e000000-0000-4000-8000-000000000002";
        private const string TrackerT1 = "de000000-0000-4000-8000-000000000001";

        [Fact]
        public void FirstRunSetup_SavesServerPhoneAndDeviceName_ThenOpensTheLogin()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            // Mark 0 reads the output from the start, because the setup page is the app's first
            // print.
            var screen = WaitForPage(app, 0, AppSteps.BasicSetupPage);
            Do(app, $"type {Number(screen, "Entry \"[^\"]*\" hint \"Server\"")} {server.Host}");
            Do(app, $"type {Number(screen, "Entry \"[^\"]*\" hint \"Phone number\"")} +4791234567");
            // The hint pattern has no closing quote, so it matches any hint that starts with Phone
            // name.
            screen = Do(app, $"type {Number(screen, "Entry \"[^\"]*\" hint \"Phone name")} Vakttelefon 2");
            // The first switch is the response-centre mode.
            Do(app, $"toggle {Number(screen, "Switch off")}");
            WaitForPage(app, Send(app, "tap Save"), AppSteps.LoginPage);
            // The login page has asked the server for its sign-in providers before it takes taps.
            Do(app, "wait Log in with email and password 30");

            // The saved setup comes back when the user opens it again from the login page.
            screen = WaitForPage(app, Send(app, "tap Basic setup"), AppSteps.BasicSetupPage);
            // "show" prints the page again, so the assertions below read the values as they are
            // now stored.
            screen = WaitForPage(app, Send(app, "show"), AppSteps.BasicSetupPage);
            Assert.Contains($"Entry \"{server.Host}\" hint \"Server\"", screen);
            Assert.Contains("Entry \"+4791234567\" hint \"Phone number\"", screen);
            Assert.Contains("Entry \"Vakttelefon 2\"", screen);
            Assert.Matches("Switch on\\s+\\[\\d+\\] Label \"Response center\"", screen);
        }

        [Fact]
        public void SecondStart_WithAStoredLogin_GoesStraightToTheAlarmListAsTheSameUser()
        {
            using var server = new StubServer();
            string phone;
            // The first app is disposed when its block ends, so its process is gone before the
            // second start.
            using (var first = new AppProcess())
            {
                SetUpAndLogIn(first, server, "anna", "anna-pw");
                phone = first.DataFolder;
            }
            // The server keeps its sessions across a restart, as a real server does.
            server.Restart();

            using var app = new AppProcess(phone);
            // Both pages are accepted, so a wrong landing page fails with a clear message instead
            // of a timeout.
            var screen = WaitForPage(app, 0, AppSteps.AlarmsPage, AppSteps.LoginPage);
            Assert.StartsWith(AppSteps.AlarmsPage, screen);
            screen = Do(app, "tap menu");
            Assert.Contains("\"Anna Nilsen\" | \"Nattevakt\"", screen);
        }

        [Fact]
        public async Task LogIn_WithPassword_StoresTheSessionAndOpensTheAlarmList()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUpAndLogIn(app, server, "anna", "anna-pw");

            var screen = Do(app, "tap menu");
            Assert.Contains("\"Anna Nilsen\" | \"Nattevakt\"", screen);
            // Single fails unless the user has exactly one session.
            var session = Sessions(await server.SendAsync(HttpMethod.Get, "/stub/state")).Single(s => s.GetProperty("UserId").GetString() == AnnaId);
            Assert.Equal("HealthCare", session.GetProperty("ClientType").GetString());
        }

        [Fact]
        public void LogIn_WithLocationCode_OnAServerThatAsksForIt()
        {
            // A development server (major version below 2) has the login ask for the location code, and gives no
            // alarm history.
            var data = Path.Combine(Directory.CreateTempSubdirectory("mac-data-").FullName, "data.json");
            File.WriteAllText(data, Regex.Replace(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), "\"MajorVersion\": \\d+", "\"MajorVersion\": 1"));
            // The variable is set only while the server is being built and is cleared in finally,
            // so servers built later in the process read their normal data.
            Environment.SetEnvironmentVariable("STUBSERVER_Data", data);
            StubServer server;
            try
            {
                server = new StubServer();
            }
            finally
            {
                Environment.SetEnvironmentVariable("STUBSERVER_Data", null);
            }
            // The server is disposed by this using, because it was assigned inside the try block.
            using (server)
            using (var app = new AppProcess())
            {
                SetUp(app, server);
                Assert.StartsWith(AppSteps.LoginPage, Do(app, "wait Location code"));
                Do(app, "type Email anna");
                Do(app, "type Password anna-pw");
                // Without the code the login is not tried.
                var screen = Do(app, "tap Sign in");
                Assert.StartsWith(AppSteps.LoginPage, screen);
                Do(app, $"type {Number(screen, "Entry \"[^\"]*\" hint \"Location code\"")} SOLBAKKEN");
                // Once the code is entered, sign-in goes on to the role popup.
                screen = WaitForPage(app, Send(app, "tap Sign in"), RolesPopup);
                Do(app, "tap Nattevakt");
                WaitForPage(app, Send(app, "tap Enter"), AppSteps.AlarmsPage);
                screen = Do(app, "tap menu");
                Assert.Contains("\"Nattevakt\"", screen);
                // The menu has no alarm history item, because this server version gives none.
                Assert.DoesNotContain("Alarm history", screen);
            }
        }

        [Fact]
        public async Task LogIn_ThroughSingleSignOn_TheProvidersTokenBecomesTheSession()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUp(app, server);
            Assert.StartsWith(AppSteps.LoginPage, Do(app, "wait Log in with Stub ID"));
            // The stand-in's provider signs in as anna.
            WaitForPage(app, Send(app, "tap Log in with Stub ID"), RolesPopup);
            Do(app, "tap Nattevakt");
            WaitForPage(app, Send(app, "tap Enter"), AppSteps.AlarmsPage);

            var screen = Do(app, "tap menu");
            Assert.Contains("\"Anna Nilsen\"", screen);
            // The sign-in through the provider leaves exactly one session for this user.
            Assert.Single(Sessions(await server.SendAsync(HttpMethod.Get, "/stub/state")), s => s.GetProperty("UserId").GetString() == AnnaId);
        }

        [Fact]
        public async Task ChooseRole_AtLoginAndAgainFromTheMenuHeader_IsSentToTheServer()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUpAndLogIn(app, server, "anna", "anna-pw");

            Do(app, "tap menu");
            // Tapping the name in the menu header opens the role popup again.
            WaitForPage(app, Send(app, "tap Anna Nilsen"), RolesPopup);
            Do(app, "tap Sykepleier");
            var screen = WaitForPage(app, Send(app, "tap Enter"), "== MobileAlarmCentral.MenuPage");
            screen = WaitForPage(app, Send(app, "show"), "== MobileAlarmCentral.MenuPage");
            Assert.Contains("\"Anna Nilsen\" | \"Sykepleier\"", screen);
            var session = Sessions(await server.SendAsync(HttpMethod.Get, "/stub/state")).Single(s => s.GetProperty("UserId").GetString() == AnnaId);
            // After the change, SelectedGroups holds only the newly chosen role.
            Assert.Equal(new[] { Sykepleier }, session.GetProperty("SelectedGroups").EnumerateArray().Select(g => g.GetString()));
        }

        [Fact]
        public async Task ChooseSite_AtLogin_WhenTheUserBelongsToTwo()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUp(app, server);
            OpenPasswordForm(app);
            Do(app, "type Email carl");
            Do(app, "type Password carl-pw");
            // This user belongs to two sites, so sign-in stops at the site list.
            var screen = WaitForPage(app, Send(app, "tap Sign in"), SitesPopup);
            Assert.Contains("Select location", screen);
            // Closing the list with the back button ends the login, and signing in asks again.
            screen = WaitForPage(app, Send(app, "back"), AppSteps.LoginPage);
            // After the site list is dismissed, the Sign in button is not left disabled.
            Assert.DoesNotContain("Button \"Sign in\" (disabled)", screen);
            WaitForPage(app, Send(app, "tap Sign in"), SitesPopup);
            Do(app, "tap Fjelltun bofellesskap");
            // Fjelltun gives carl one role, taken without asking.
            WaitForPage(app, Send(app, "tap Enter"), AppSteps.AlarmsPage, TrackerPopup);
            WaitForPage(app, Send(app, "tap Skip"), AppSteps.AlarmsPage);
            AnswerLocationQuestion(app, "Allow");

            screen = Do(app, "tap menu");
            Assert.Contains("\"Carl Berg\" | \"Miljøarbeider\"", screen);
            var session = Sessions(await server.SendAsync(HttpMethod.Get, "/stub/state")).Single(s => s.GetProperty("UserId").GetString() == "e0000000-0000-4000-8000-000000000003");
            Assert.Equal(Fjelltun, session.GetProperty("SiteId").GetString());
        }

        [Fact]
        public async Task RegisterTracker_AtLogin_PutsItOnTheUser()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUp(app, server);
            OpenPasswordForm(app);
            Do(app, "type Email anna");
            Do(app, "type Password anna-pw");
            WaitForPage(app, Send(app, "tap Sign in"), RolesPopup);
            // Sykepleier may equip trackers.
            Do(app, "tap Sykepleier");
            var screen = WaitForPage(app, Send(app, "tap Enter"), TrackerPopup);
            // The tracker is picked by the name and code shown in the popup.
            Do(app, "tap Tracker T1 (T1-0001)");
            WaitForPage(app, Send(app, "tap Enter"), AppSteps.AlarmsPage);
            AnswerLocationQuestion(app, "Allow");

            screen = Do(app, "tap menu");
            Assert.Contains("Tracker T1", screen);
            // The device with this id must be marked as equipped by the user who logged in.
            var device = Data(await server.SendAsync(HttpMethod.Get, "/stub/state")).GetProperty("Devices").EnumerateArray().Single(d => d.GetProperty("DeviceId").GetString() == TrackerT1);
            Assert.Equal(AnnaId, device.GetProperty("EquippedByUserId").GetString());
        }

        [Fact]
        public void ForgotPassword_OpensTheServersPage()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUp(app, server);
            OpenPasswordForm(app);
            // The forgot-password page is accepted under either of the two web view page names.
            var screen = WaitForPage(app, Send(app, "tap Forgot password?"), "== Xamarin.Forms.WebViewPage", "== MobileAlarmCentral.WebViewPage");
            Assert.Contains($"WebView \"https://{server.Host}/welfareadmin/Account/ForgotPassword\"", screen);
        }

        [Fact]
        public void Menu_EachItemOpensItsPage()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUpAndLogIn(app, server, "anna", "anna-pw");

            // Each pair holds a menu item and the page name it has to open. Alarm overview comes
            // last, so the loop ends back on the alarm list.
            var items = new[]
            {
                ("Alarm history", "AlarmsHistoryPage"),
                ("Residents", "ResidentsPage"),
                ("Find position", "Positioning"),
                ("Employees", "EmployeesPage"),
                ("Set unavailability", "UnavailableModePage"),
                ("Settings", "SettingsPage"),
                ("Help", "HelpPage"),
                ("Alarm overview", "AlarmsPage"),
            };
            foreach (var (item, page) in items)
            {
                // The menu is opened again before each item, because each tap leaves the app on
                // that item's page.
                Do(app, "tap menu");
                var screen = WaitForPage(app, Send(app, "tap " + item), "== MobileAlarmCentral." + page);
                Assert.StartsWith("== MobileAlarmCentral." + page, screen);
            }
        }

        [Fact]
        public async Task LogOff_RevokesTheTokenAndShowsTheLogin()
        {
            using var server = new StubServer();
            string phone;
            using (var app = new AppProcess())
            {
                phone = app.DataFolder;
                SetUpAndLogIn(app, server, "anna", "anna-pw");
                Do(app, "tap menu");
                WaitForPage(app, Send(app, "tap Log out"), AppSteps.LoginPage);
                // The session is already gone from the server right after logging out.
                Assert.DoesNotContain(Sessions(await server.SendAsync(HttpMethod.Get, "/stub/state")), s => s.GetProperty("UserId").GetString() == AnnaId);
            }

            // The login is forgotten on the phone too.
            using var again = new AppProcess(phone);
            // The new app, started with the same data folder, has no stored login and shows the
            // login page.
            Assert.StartsWith(AppSteps.LoginPage, WaitForPage(again, 0, AppSteps.AlarmsPage, AppSteps.LoginPage));
        }

        [Fact]
        public void Diagnostics_CheckTheServer_AndShowItUnreachableOnceItIsGone()
        {
            // The pattern matches the Certificate label, a label with any text, a label ending in
            // " Result", and the opening of the next label. Callers append the expected value, OK
            // or N/A.
            const string certificate = "Label \"Certificate\"\\s+\\[\\d+\\] Label \"[^\"]+\"\\s+\\[\\d+\\] Label \"[^\"]* Result\"\\s+\\[\\d+\\] Label \"";
            // The server is not wrapped in using, so it can be disposed partway through the test
            // while the app keeps running.
            var server = new StubServer();
            using var app = new AppProcess();
            try
            {
                SetUp(app, server);
                WaitForPage(app, Send(app, "longpress veltelio_logo"), "== MobileAlarmCentral.DiagnosticPage");
                // The diagnostics page names the server, and its certificate check passes.
                Assert.Contains(server.Host, ShowUntil(app, certificate + "OK"));
            }
            finally
            {
                server.Dispose();
            }

            // The server is gone: the certificate check gets no answer.
            Do(app, "tap Run again");
            ShowUntil(app, certificate + "N/A");
        }

        [Fact]
        public void StartUpPermissions_TheLocationQuestionIsAskedOnce()
        {
            using var server = new StubServer();
            string phone;
            using (var app = new AppProcess())
            {
                phone = app.DataFolder;
                SetUp(app, server);
                OpenPasswordForm(app);
                Do(app, "type Email anna");
                Do(app, "type Password anna-pw");
                WaitForPage(app, Send(app, "tap Sign in"), RolesPopup);
                // Sykepleier reports positions.
                Do(app, "tap Sykepleier");
                WaitForPage(app, Send(app, "tap Enter"), TrackerPopup);
                // The location question appears as an alert over the alarm list.
                var screen = WaitForPage(app, Send(app, "tap Skip"), Alert);
                Assert.StartsWith(AppSteps.AlarmsPage, screen);
                Assert.Contains(LocationQuestion, screen);
                screen = Do(app, "answer Allow");
                // Once answered, the alert is gone.
                Assert.DoesNotContain(Alert, screen);
            }

            using var again = new AppProcess(phone);
            WaitForPage(again, 0, AppSteps.AlarmsPage);
            // The new app is given 3 seconds to ask again, and "did not show" confirms that it did
            // not.
            var mark = Send(again, $"wait {LocationQuestion} 3");
            WaitForPage(again, mark, "== ", "(no change)");
            Assert.Contains("did not show", again.Output.Substring(mark));
        }

        // ------------------------------------------------------------------ rules

        [Fact]
        public void Setup_WithoutServer_IsRefused()
        {
            using var app = new AppProcess();
            WaitForPage(app, 0, AppSteps.BasicSetupPage);
            // Saving with no server stays on the setup page, and "show" reprints it so the error
            // text can be checked.
            var screen = Do(app, "tap Save");
            screen = WaitForPage(app, Send(app, "show"), AppSteps.BasicSetupPage);
            Assert.Contains("Invalid host name", screen);
        }

        [Fact]
        public async Task LogIn_WithAWrongPassword_ShowsTheRefusalAndStoresNothing()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUp(app, server);
            // LogIn throws InvalidOperationException, whose message carries the refusal text
            // checked below.
            var refusal = Assert.Throws<InvalidOperationException>(() => LogIn(app, "anna", "wrong"));
            Assert.Contains("Login failed", refusal.Message);
            Assert.Contains("wrong user name or password", refusal.Message);
            // A refused login leaves no session on the server.
            Assert.Empty(Sessions(await server.SendAsync(HttpMethod.Get, "/stub/state")));
        }

        [Fact]
        public async Task LogIn_WithTheRolePopupDismissed_RevokesTheNewTokenAndStaysOnTheLogin()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            SetUp(app, server);
            OpenPasswordForm(app);
            Do(app, "type Email anna");
            Do(app, "type Password anna-pw");
            WaitForPage(app, Send(app, "tap Sign in"), RolesPopup);
            // Dismissing the role popup with back returns to the login page.
            var screen = WaitForPage(app, Send(app, "back"), AppSteps.LoginPage);
            screen = WaitForPage(app, Send(app, "show"), AppSteps.LoginPage);
            Assert.DoesNotContain(Alert, screen);
            Assert.Contains("Button \"Sign in\"", screen);
            Assert.DoesNotContain("Button \"Sign in\" (disabled)", screen);
            // The token created at sign-in is revoked, so the server keeps no session.
            Assert.Empty(Sessions(await server.SendAsync(HttpMethod.Get, "/stub/state")));
        }

        [Fact]
        public async Task SecondStart_WithAStoredLoginTheServerRefuses_ShowsTheLogin()
        {
            using var server = new StubServer();
            string phone;
            using (var app = new AppProcess())
            {
                phone = app.DataFolder;
                SetUpAndLogIn(app, server, "anna", "anna-pw");
            }

            // Anna ends the phone's session from elsewhere (with a session of her own).
            var appToken = Sessions(await server.SendAsync(HttpMethod.Get, "/stub/state")).Single(s => s.GetProperty("UserId").GetString() == AnnaId).GetProperty("TokenId").GetString();
            using (var http = new HttpClient())
            {
                // A second token of type Web is created with Basic authentication using the user's
                // own credentials.
                var create = new HttpRequestMessage(HttpMethod.Post, $"https://{server.Host}/api/v1/tokens")
                {
                    Content = new StringContent("{\"ClientType\":\"Web\"}", Encoding.UTF8, "application/json"),
                };
                create.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("anna:anna-pw")));
                using var created = JsonDocument.Parse(await (await http.SendAsync(create)).Content.ReadAsStringAsync());
                // Credentials for the Token scheme are the token id and secret joined by a colon,
                // then Base64-encoded.
                var own = created.RootElement.GetProperty("TokenId").GetString() + ":" + created.RootElement.GetProperty("TokenSecret").GetString();
                var revoke = new HttpRequestMessage(HttpMethod.Delete, $"https://{server.Host}/api/v1/tokens/{appToken}");
                revoke.Headers.Authorization = new AuthenticationHeaderValue("Token", Convert.ToBase64String(Encoding.UTF8.GetBytes(own)));
                (await http.SendAsync(revoke)).EnsureSuccessStatusCode();
            }

            using var again = new AppProcess(phone);
            // The stored token no longer works, so the new app start ends on the login page.
            Assert.StartsWith(AppSteps.LoginPage, WaitForPage(again, 0, AppSteps.AlarmsPage, AppSteps.LoginPage));
        }

        // ------------------------------------------------------------------ helpers

        /// <summary>
        /// Shows the page again until it matches the pattern (up to 30 s); returns that print.
        /// </summary>
        private static string ShowUntil(AppProcess app, string pattern)
        {
            // The page is printed again every 500 ms for up to 30 seconds, since the diagnostic
            // results arrive later.
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (true)
            {
                // "== " matches any page header, so the wait ends at the next page print,
                // whichever page it is.
                var screen = WaitForPage(app, Send(app, "show"), "== ");
                if (Regex.IsMatch(screen, pattern))
                    return screen;
                Assert.True(DateTime.UtcNow < deadline, $"The page never matched {pattern}:\n{screen}");
                System.Threading.Thread.Sleep(500);
            }
        }

        private static JsonElement Data(string state) => JsonDocument.Parse(state).RootElement.GetProperty("Data");

        /// <summary>
        /// This returns every session in the state as an array, which is empty when nobody is
        /// logged in.
        /// </summary>
        private static JsonElement[] Sessions(string state) => JsonDocument.Parse(state).RootElement.GetProperty("Sessions").EnumerateArray().ToArray();
    }
}
