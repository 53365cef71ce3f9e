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
    /// Residences and presence in a room, the position of a resident, an employee or a device, the
    /// employees on duty, and the trackers an employee wears.
    /// </summary>
    public class ResidentsTests
    {
        private const string Bjorn = "e0000000-0000-4000-8000-000000000002";
        private const string Anna = "e0000000-0000-4000-8000-000000000001";
        private const string Eva = "d0000000-0000-4000-8000-000000000001";
        private const string Room201 = "20000000-0000-4000-8000-000000000201";
        private const string Room202 = "20000000-0000-4000-8000-000000000202";
        private const string TrackerT2 = "de000000-0000-4000-8000-000000000002";

        [Fact]
        public void MarksPresenceInARoomAndLeavesIt()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server, "bjorn", "bjorn-pw");

            var screen = OpenFromMenu(app, "Residents", "Rom 101");
            Assert.Contains("\"Rom 101\" | \"Eva Hansen\"", screen);
            Assert.Contains("\"Rom 201\" | \"Kari Lund\"", screen);

            AppSteps.Do(app, "tap Rom 101");
            screen = AppSteps.Do(app, "wait Button \"Present\"");
            Assert.Contains("Solbakken sykehjem > 1. etasje", screen);
            AppSteps.Do(app, "tap Present");
            AppSteps.Do(app, "answer Yes, mark present");
            screen = AppSteps.Do(app, "wait Button \"Leave room\"");
            Assert.Contains("Employee is present", screen);
            Assert.Contains(Bjorn, PresentUsers(server, "Rom 101"));

            AppSteps.Do(app, "tap Leave room");
            AppSteps.Do(app, "answer Yes, leave room");
            AppSteps.Do(app, "wait Button \"Present\"");
            Assert.Empty(PresentUsers(server, "Rom 101"));
        }

        [Fact]
        public void FindsWhereAResidentAnEmployeeAndADeviceAre()
        {
            using var server = new StubServer();
            server.SendAsync(HttpMethod.Post, "/stub/positions", $"{{\"userId\":\"{Eva}\",\"zoneId\":\"{Room201}\"}}").Wait();
            server.SendAsync(HttpMethod.Post, "/stub/positions", $"{{\"deviceId\":\"{TrackerT2}\",\"zoneId\":\"{Room202}\"}}").Wait();
            using var app = new AppProcess();
            LogIn(app, server, "bjorn", "bjorn-pw");

            OpenFromMenu(app, "Find position", "Eva Hansen");
            AppSteps.Do(app, "tap Eva Hansen");
            var screen = ShownPosition(app);
            Assert.StartsWith("== MobileAlarmCentral.PositioningUserItemPage \"Eva Hansen\"", screen);
            Assert.Contains("\"Eva Hansen\" | \"Rom 201\"", screen);
            // The breadcrumbs leave out the building and the storey.
            Assert.DoesNotContain("Solbakken sykehjem", screen);
            AppSteps.Do(app, "back");

            // Bjørn wears tracker T3, which the positioning system last saw in Rom 102.
            AppSteps.Do(app, "tap Employee");
            AppSteps.Do(app, "wait Bjørn Lie");
            AppSteps.Do(app, "tap Bjørn Lie");
            screen = ShownPosition(app);
            Assert.Contains("\"Tracker T3\" | \"Rom 102\"", screen);
            AppSteps.Do(app, "back");

            AppSteps.Do(app, "tap Device");
            AppSteps.Do(app, "wait Tracker T2");
            AppSteps.Do(app, "tap Tracker T2");
            screen = ShownPosition(app);
            Assert.StartsWith("== MobileAlarmCentral.PositioningEquipmentItemPage \"Tracker T2\"", screen);
            Assert.Contains("Label \"Rom 202\"", screen);
            Assert.DoesNotContain("Solbakken sykehjem", screen);
        }

        [Fact]
        public void ShowsAnEmployeeOnDutyAndPhonesHer()
        {
            using var server = new StubServer();
            SignInElsewhere(server, "anna", "anna-pw");
            using var app = new AppProcess();
            LogIn(app, server, "bjorn", "bjorn-pw");

            var screen = OpenFromMenu(app, "Employees", "Anna Nilsen");
            Assert.Contains("\"Anna Nilsen\" | \"Sykepleier\"", screen);
            AppSteps.Do(app, "tap Anna Nilsen");
            screen = AppSteps.Do(app, "wait anna@solbakken.example");
            Assert.Contains("Label \"Sykepleier\\nNattevakt\"", screen);

            // The first tap asks for the phone permission; once granted, the tap calls.
            app.Send("tap +4790000001");
            try
            {
                app.WaitFor("tel:+4790000001", 5);
            }
            catch (TimeoutException)
            {
                app.Send("tap +4790000001");
                app.WaitFor("tel:+4790000001", 10);
            }
        }

        [Fact]
        public void RegistersATrackerOnOneselfAndDetachesIt()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server, "bjorn", "bjorn-pw");

            OpenFromMenu(app, "Device", "Tracker T1");
            AppSteps.Do(app, "tap Tracker T1");
            AppSteps.Do(app, "wait None registered");
            AppSteps.Do(app, "tap Register device on me");
            AppSteps.Do(app, "wait Device re-registered");
            AppSteps.Do(app, "answer OK");
            var screen = AppSteps.Do(app, "wait Button \"Detach device from me\"");
            Assert.Contains("Label \"Bjørn Lie\"", screen);
            Assert.Equal(Bjorn, Wearer(server, "Tracker T1"));
            Assert.Contains("Tracker T1 +1\"", AppSteps.Do(app, "tap menu"));
            AppSteps.Do(app, "tap menu");

            AppSteps.Do(app, "tap Detach device from me");
            AppSteps.Do(app, "answer OK, remove");
            AppSteps.Do(app, "wait Device re-registered");
            AppSteps.Do(app, "answer OK");
            AppSteps.Do(app, "wait Button \"Register device on me\"");
            Assert.Null(Wearer(server, "Tracker T1"));
            Assert.Equal(Bjorn, Wearer(server, "Tracker T3"));
            screen = AppSteps.Do(app, "tap menu");
            Assert.Contains("Tracker T3\"", screen);
            Assert.DoesNotContain("Tracker T1", screen);
        }

        /// <summary>
        /// Registering asks first when someone else wears the device, and when this app has put another device on
        /// the user, which it then takes off: a user wears one device from the app.
        /// </summary>
        [Fact]
        public void RegisteringTakesOverAWornTrackerAndReplacesTheOneRegisteredFromTheApp()
        {
            using var server = new StubServer();
            // Anna put tracker T2 on herself from her own phone.
            var anna = SignInElsewhere(server, "anna", "anna-pw");
            Send(server, anna, HttpMethod.Put, $"/api/v1/devices/{TrackerT2}/users/self");
            using var app = new AppProcess();
            LogIn(app, server, "bjorn", "bjorn-pw");

            OpenFromMenu(app, "Device", "Tracker T2");
            AppSteps.Do(app, "tap Tracker T2");
            AppSteps.Do(app, "wait Anna Nilsen");
            AppSteps.Do(app, "tap Register device on me");
            AppSteps.Do(app, "wait Confirm re-registration");
            AppSteps.Do(app, "answer No, cancel");
            Assert.Equal(Anna, Wearer(server, "Tracker T2"));

            AppSteps.Do(app, "tap Register device on me");
            AppSteps.Do(app, "wait Confirm re-registration");
            AppSteps.Do(app, "answer Yes, register");
            AppSteps.Do(app, "wait Device re-registered");
            AppSteps.Do(app, "answer OK");
            Assert.Equal(Bjorn, Wearer(server, "Tracker T2"));

            AppSteps.Do(app, "back");
            AppSteps.Do(app, "tap Tracker T1");
            AppSteps.Do(app, "wait None registered");
            AppSteps.Do(app, "tap Register device on me");
            AppSteps.Do(app, "wait Confirm change");
            AppSteps.Do(app, "answer Yes, change");
            AppSteps.Do(app, "wait Device re-registered");
            Assert.Equal(Bjorn, Wearer(server, "Tracker T1"));
            Assert.Null(Wearer(server, "Tracker T2"));
            // T3 was not put on him from this app, so it stays.
            Assert.Equal(Bjorn, Wearer(server, "Tracker T3"));
        }

        /// <summary>
        /// The list shows the employees signed in on this site only; the search finds a residence by its resident.
        /// </summary>
        [Fact]
        public void ListsOnlyEmployeesOnThisSiteAndFindsAResidenceByItsResident()
        {
            using var server = new StubServer();
            SignInElsewhere(server, "FJELLTUN/carl", "carl-pw");
            using var app = new AppProcess();
            LogIn(app, server, "bjorn", "bjorn-pw");

            var screen = OpenFromMenu(app, "Employees", "Bjørn Lie");
            Assert.DoesNotContain("Carl Berg", screen);

            screen = OpenFromMenu(app, "Residents", "Rom 202");
            // The search button beside the title shows an icon only.
            var search = Regex.Match(screen, @"\[(\d+)\] Button ""[^""]*""\s*\n\s*CollectionView");
            Assert.True(search.Success, screen);
            screen = AppSteps.Do(app, "tap " + search.Groups[1].Value);
            var bar = Regex.Match(screen, @"\[(\d+)\] SearchBar");
            Assert.True(bar.Success, screen);
            AppSteps.Do(app, $"type {bar.Groups[1].Value} kari");
            screen = AppSteps.Do(app, "enter " + bar.Groups[1].Value);
            Assert.Contains("\"Rom 201\" | \"Kari Lund\"", screen);
            Assert.DoesNotContain("Rom 101", screen);
            Assert.DoesNotContain("Rom 202", screen);
        }

        /// <summary>
        /// A resident with no positioning device and no position: the page says so instead of a position.
        /// </summary>
        [Fact]
        public void TellsWhenAResidentHasNoLocationDevice()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            LogIn(app, server, "bjorn", "bjorn-pw");

            OpenFromMenu(app, "Find position", "Olav Berg");
            AppSteps.Do(app, "tap Olav Berg");
            var screen = ShownPosition(app);
            Assert.Contains("Resident is not registered with a location device.", screen);
            Assert.DoesNotContain("Last position", screen);
        }

        /// <summary>
        /// The first-run setup and the login; a role that reports its position first explains why it asks for the
        /// location, which is dismissed here.
        /// </summary>
        private static void LogIn(AppProcess app, StubServer server, string user, string password)
        {
            try
            {
                AppSteps.SetUpAndLogIn(app, server, user, password);
            }
            catch (InvalidOperationException e) when (e.Message.Contains("Location permission header"))
            {
                // The explanation came before the alarm list was printed.
                Assert.StartsWith(AppSteps.AlarmsPage, AppSteps.Do(app, "answer Dismiss"));
                return;
            }
            var mark = AppSteps.Send(app, "wait Location permission header 3");
            AppSteps.WaitForScreen(app, mark, "==", "(no change)");
            if (!app.Output.Substring(mark).Contains("did not show"))
                AppSteps.Do(app, "answer Dismiss");
        }

        /// <summary>
        /// Opens the menu, taps the item and waits until the page shows the text; returns the page.
        /// </summary>
        private static string OpenFromMenu(AppProcess app, string item, string text)
        {
            AppSteps.Do(app, "tap menu");
            AppSteps.Do(app, "tap " + item);
            return AppSteps.Do(app, "wait " + text);
        }

        /// <summary>
        /// The position page once loaded: it tells with a toast that the position was updated, which is closed here.
        /// Returns the page.
        /// </summary>
        private static string ShownPosition(AppProcess app)
        {
            AppSteps.Do(app, "wait Position updated");
            return AppSteps.Do(app, "answer OK");
        }

        /// <summary>
        /// Another phone signs the user in (as the app does at login), so the server holds a session for the user;
        /// returns the session's authorization.
        /// </summary>
        private static AuthenticationHeaderValue SignInElsewhere(StubServer server, string user, string password)
        {
            var basic = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
            var token = JsonDocument.Parse(Send(server, basic, HttpMethod.Post, "/api/v1/tokens", "{\"ClientType\":\"HealthCare\",\"DeviceName\":\"other phone\"}")).RootElement;
            return new AuthenticationHeaderValue("Token", Convert.ToBase64String(Encoding.UTF8.GetBytes(
                token.GetProperty("TokenId").GetString() + ":" + token.GetProperty("TokenSecret").GetString())));
        }

        private static string Send(StubServer server, AuthenticationHeaderValue authorization, HttpMethod method, string path, string json = "{}")
        {
            using var http = new HttpClient();
            var request = new HttpRequestMessage(method, $"https://{server.Host}{path}")
            {
                Content = new StringContent(json, Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = authorization;
            var response = http.SendAsync(request).Result;
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsStringAsync().Result;
        }

        private static JsonElement Data(StubServer server) =>
            JsonDocument.Parse(server.SendAsync(HttpMethod.Get, "/stub/state").Result).RootElement.GetProperty("Data");

        private static string[] PresentUsers(StubServer server, string zoneName) =>
            Data(server).GetProperty("Zones").EnumerateArray().First(z => z.GetProperty("Name").GetString() == zoneName)
                .GetProperty("PresentUsers").EnumerateArray().Select(u => u.GetString()).ToArray();

        private static string Wearer(StubServer server, string deviceName) =>
            Data(server).GetProperty("Devices").EnumerateArray().First(d => d.GetProperty("Name").GetString() == deviceName)
                .GetProperty("EquippedByUserId").GetString();
    }
}
