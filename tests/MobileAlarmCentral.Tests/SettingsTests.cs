/*
 * Drives the app through AppProcess and AppSteps, which send text commands such as tap, toggle and
 * type and return the screen as text, against a StubServer whose state can be read back over HTTP.
 * The tests check that settings survive a restart reusing the same data folder, and that discreet
 * mode runs for a chosen time, silences the media volume and restores it on cancel. They also
 * check that unavailability is stored on the server and cancelled from the alarm list. The auth
 * data rows and the log list are checked through their view models and the static App and BackLog
 * state.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// Discreet mode, unavailability, settings, help, and the log and auth data tabs of the back page.
    /// </summary>
    public class SettingsTests
    {
        private const string DiscreetModeEnds = "The phone leaves discreet mode in";
        private const string Unavailable = "You are unavailable until";

        [Fact]
        public void ChangedSettingIsKeptAndShowsTheDiscreetModeMenuItem()
        {
            using var server = new StubServer();
            string folder;
            using (var app = new AppProcess())
            {
                folder = app.DataFolder;
                AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
                // Before the switch is turned on the menu lacks the item, so the later Contains
                // checks show that the setting made the difference.
                Assert.DoesNotContain("Discreet mode", OpenMenu(app));

                var screen = EnableDiscreetModeMenuItem(app);
                // The regex requires the label to be followed on the next line by a numbered
                // switch in the on state.
                Assert.Matches(@"Label ""Discreet mode""\s*\n\s*\[\d+\] Switch on", screen);
                // Reporting wrong positions, allowed at the first login, is turned off.
                AppSteps.Do(app, "toggle " + AppSteps.Number(screen, @"Label ""Report wrong positions""\s*\n\s*\[(\d+)\] Switch on"));
                Assert.Contains("Discreet mode", OpenMenu(app));
            }

            // A restart on the same phone keeps the setting: the menu item and the switch are still there.
            using (var app = new AppProcess(folder))
            {
                AppSteps.WaitForPage(app, 0, AppSteps.AlarmsPage);
                Assert.Contains("Discreet mode", OpenMenu(app));
                var screen = AppSteps.Do(app, "tap Settings");
                Assert.Matches(@"Label ""Discreet mode""\s*\n\s*\[\d+\] Switch on", screen);
                // The toggle made before the restart must also have been kept, so the
                // position-report switch now reads off.
                Assert.Matches(@"Label ""Report wrong positions""\s*\n\s*\[\d+\] Switch off", screen);
            }
        }

        [Fact]
        public void DiscreetModeRunsForTheChosenMinutesUntilCancelled()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            EnableDiscreetModeMenuItem(app);
            OpenMenu(app);
            var screen = AppSteps.Do(app, "tap Discreet mode");
            Assert.StartsWith("== MobileAlarmCentral.DiscreetModePage", screen);

            // Vibrating is toggled and the picker is set to 40 minutes before starting. Number
            // finds the picker's element number on the last screen.
            AppSteps.Do(app, "toggle Vibrating");
            AppSteps.Do(app, $"type {AppSteps.Number(AppSteps.LastScreen(app.Output), "Picker")} 40 minutes");
            // Taken just before the start tap, so the end time shown should be 40 minutes on, give
            // or take the seconds the app needs.
            var start = DateTime.Now;
            screen = AppSteps.Do(app, "tap Discreet mode");
            Assert.Contains(DiscreetModeEnds, screen);
            // The shown minute can roll over between this clock read and the app's own. A start at
            // 10:59:50 gives 11:39, but an app reading 11:00:05 shows 11:40, which the 41-minute
            // check accepts.
            Assert.True(screen.Contains(start.AddMinutes(40).ToString("HH:mm")) || screen.Contains(start.AddMinutes(41).ToString("HH:mm")), screen);
            Assert.Contains("Button \"Save\"", screen);

            screen = AppSteps.Do(app, "tap Cancel discreet mode");
            Assert.DoesNotContain(DiscreetModeEnds, screen);
            Assert.Contains("Button \"Discreet mode\"", screen);
        }

        /// <summary>
        /// Discreet mode silences the media; the page shows a running discreet mode when opened again, a new choice
        /// while it runs keeps the volume from before it, and cancelling gives that volume back.
        /// </summary>
        [Fact]
        public void CancelledDiscreetModeGivesBackTheVolumeFromBeforeIt()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            EnableDiscreetModeMenuItem(app);
            // The volume is read before discreet mode and must be nonzero, otherwise silencing and
            // restoring could not be told apart.
            var volume = MediaVolume(app);
            Assert.NotEqual("0", volume);

            OpenMenu(app);
            // The first tap opens the page from the menu, the second starts discreet mode without
            // touching the picker, and Save confirms it.
            AppSteps.Do(app, "tap Discreet mode");
            AppSteps.Do(app, "tap Discreet mode");
            AppSteps.Do(app, "tap Save");
            Assert.Contains(DiscreetModeEnds, AppSteps.LastPrint(app.Output));
            OpenMenu(app);
            // MediaVolume taps Show diagnostic from the settings page, so Settings is opened
            // before each reading.
            AppSteps.Do(app, "tap Settings");
            Assert.Equal("0", MediaVolume(app));

            OpenMenu(app);
            Assert.Contains(DiscreetModeEnds, AppSteps.Do(app, "tap Discreet mode"));
            AppSteps.Do(app, "tap Cancel discreet mode");
            OpenMenu(app);
            AppSteps.Do(app, "tap Settings");
            Assert.Equal(volume, MediaVolume(app));
        }

        [Fact]
        public void UnavailabilityIsKeptByTheServerAndCancelledFromTheAlarmList()
        {
            using var server = new StubServer();
            using var app = new AppProcess();
            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            OpenMenu(app);
            AppSteps.Do(app, "tap Set unavailability");
            AppSteps.Do(app, $"type {AppSteps.Number(AppSteps.LastScreen(app.Output), "Picker")} 30 minutes");
            // UTC is taken because the server stores the end as AvailableToUtc. The 29 to 31
            // minute window allows for the delay between this time and the app's request.
            var start = DateTime.UtcNow;
            app.Send("tap Set unavailability");
            app.WaitFor(Unavailable);

            var user = Availability(server, "anna");
            Assert.Equal("Unavailable", user.GetProperty("Availability").GetString());
            var until = user.GetProperty("AvailableToUtc").GetDateTime().ToUniversalTime();
            Assert.InRange(until, start.AddMinutes(29), start.AddMinutes(31));

            // The alarm list shows the banner with the end time, and cancels it on the server.
            OpenMenu(app);
            app.Send("tap Alarm overview");
            // The banner must show the server's end time converted to local time as hours and
            // minutes.
            app.WaitFor(Unavailable + " " + until.ToLocalTime().ToString("HH:mm"));
            AppSteps.Do(app, "tap Cancel unavailability");
            // The cancel may reach the server only after Do returns. The record is therefore
            // polled up to 50 times at 200 ms, about 10 seconds at most, stopping as soon as it
            // reads Available.
            for (var i = 0; i < 50 && Availability(server, "anna").GetProperty("Availability").GetString() != "Available"; i++)
                Thread.Sleep(200);
            Assert.Equal("Available", Availability(server, "anna").GetProperty("Availability").GetString());
            Assert.DoesNotContain(Unavailable, AppSteps.Do(app, "show"));
        }

        [Fact]
        public void HelpShowsTheIndexTheArticlesAndTheLearnSite()
        {
            using var server = new StubServer();
            using var app = new AppProcess();

            // Contextual help: the first-run page's help link opens the article tagged "Setup".
            AppSteps.WaitForPage(app, 0, AppSteps.BasicSetupPage);
            var screen = AppSteps.Do(app, "tap Help");
            Assert.StartsWith("== MobileAlarmCentral.HelpWebViewPage \"Basic setup\"", screen);
            Assert.Contains("WebView \"file:///android_asset/help/en/setup.html\"", screen);
            AppSteps.Do(app, "back");

            AppSteps.SetUpAndLogIn(app, server, "anna", "anna-pw");
            OpenMenu(app);
            screen = AppSteps.Do(app, "tap Help");
            Assert.StartsWith("== MobileAlarmCentral.HelpPage", screen);
            Assert.Contains("Getting started", screen);
            Assert.Contains("Unavailability", screen);

            screen = AppSteps.Do(app, "tap Unavailability");
            Assert.StartsWith("== MobileAlarmCentral.HelpWebViewPage \"Unavailability\"", screen);
            Assert.Contains("WebView \"file:///android_asset/help/en/unavailability.html\"", screen);

            AppSteps.Do(app, "back");
            // The Learn link leaves the app, so the test waits for the printed note of the opened
            // address rather than a new page.
            app.Send("tap See more information at Learn");
            app.WaitFor("(the app opened http://learn.helpcenter.example");
        }

        [Fact]
        public void AuthDataShowsTheTokenAndThePushTokenOnlyOnceSent()
        {
            var tokenId = Guid.NewGuid();
            // App.Token, App.PushToken and App.IsPushTokenSent are static, so the finally block
            // clears them for the tests that follow.
            App.Token = new Veltelio.Token("localhost", "anna", tokenId, "secret", null, "Phone");
            App.PushToken = "push-handle-1";
            try
            {
                App.IsPushTokenSent = false;
                // Row 0 holds the token id and row 1 the push token, which stays empty until
                // IsPushTokenSent is true. Each read uses a new view model so that it sees the
                // current state.
                var rows = new AuthDataViewModel().AuthDataItems;
                Assert.Equal(tokenId.ToString(), rows[0].Value);
                Assert.Equal(string.Empty, rows[1].Value);

                App.IsPushTokenSent = true;
                Assert.Equal("push-handle-1", new AuthDataViewModel().AuthDataItems[1].Value);
            }
            finally
            {
                App.Token = null;
                App.PushToken = null;
                App.IsPushTokenSent = false;
            }
        }

        [Fact]
        public void LogListShowsTheNewestEntryFirst()
        {
            // BackLog is shared, so entries from other tests may sit among these. Distinct texts
            // found with EndsWith locate them whatever each item carries before the message.
            BackLog.AddBackLog("first entry of the log test");
            BackLog.AddBackLog("second entry of the log test");

            var items = new LoggingViewModel().Items;

            var first = items.FindIndex(i => i.EndsWith("first entry of the log test"));
            var second = items.FindIndex(i => i.EndsWith("second entry of the log test"));
            // second >= 0 together with second < first also proves that first was found. The
            // failure message lists all items.
            Assert.True(second >= 0 && second < first, string.Join("\n", items));
        }

        /// <summary>
        /// Opens the side menu and returns what it shows.
        /// </summary>
        private static string OpenMenu(AppProcess app)
        {
            var screen = AppSteps.LastScreen(app.Output);
            return screen.StartsWith("== MobileAlarmCentral.MenuPage") ? screen : AppSteps.Do(app, "tap menu");
        }

        /// <summary>
        /// Settings: turns on the discreet mode switch; returns the settings page as then shown.
        /// </summary>
        private static string EnableDiscreetModeMenuItem(AppProcess app)
        {
            OpenMenu(app);
            var screen = AppSteps.Do(app, "tap Settings");
            // The capture is the element number that the toggle command takes; the switch may be
            // on or off.
            var match = Regex.Match(screen, @"Label ""Discreet mode""\s*\n\s*\[(\d+)\] Switch");
            Assert.True(match.Success, screen);
            return AppSteps.Do(app, "toggle " + match.Groups[1].Value);
        }

        /// <summary>
        /// From the settings page: the media volume that the diagnostics page shows.
        /// </summary>
        private static string MediaVolume(AppProcess app)
        {
            var screen = AppSteps.Do(app, "tap Show diagnostic");
            // Takes the number after the first Slider on the diagnostics screen, which must be
            // followed by a space.
            var match = Regex.Match(screen, @"\[\d+\] Slider (\d+) ");
            Assert.True(match.Success, screen);
            return match.Groups[1].Value;
        }

        /// <summary>
        /// The user's record as the server holds it.
        /// </summary>
        private static JsonElement Availability(StubServer server, string userName)
        {
            // .Result blocks until the HTTP reply arrives. The user is matched case-insensitively
            // in Data.Users, and First throws if none matches.
            var state = JsonDocument.Parse(server.SendAsync(HttpMethod.Get, "/stub/state").Result).RootElement;
            return state.GetProperty("Data").GetProperty("Users").EnumerateArray()
                .First(u => string.Equals(u.GetProperty("Username").GetString(), userName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
