using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// The steps most tests start with, done as a user does them on the phone: the first-run setup, the login (with
    /// the role, site and tracker popups and the location question when they come) and the way to the alarm list.
    /// </summary>
    public static class AppSteps
    {
        public const string BasicSetupPage = "== MobileAlarmCentral.BasicSetupPage";
        public const string LoginPage = "== MobileAlarmCentral.LoginPage";
        public const string AlarmsPage = "== MobileAlarmCentral.AlarmsPage";
        public const string RolesPopup = "== MobileAlarmCentral.RolesPopupPage";
        public const string SitesPopup = "== MobileAlarmCentral.ServerSitesPopupPage";
        public const string TrackerPopup = "== MobileAlarmCentral.TrackerDevicesPopupPage";
        public const string Alert = "== Alert";
        public const string LocationQuestion = "Location permission header";

        /// <summary>
        /// First run: types the server's address into the basic setup and saves it; ends on the login page.
        /// </summary>
        public static void SetUp(AppProcess app, StubServer server)
        {
            WaitForPage(app, 0, BasicSetupPage);
            Do(app, "type Server " + server.Host);
            WaitForPage(app, Send(app, "tap Save"), LoginPage);
        }

        /// <summary>
        /// From the login page: opens the password form when sign-in providers hide it, types the user and the
        /// password and signs in. A role popup is answered with its first role, a site popup with its first site, a
        /// tracker popup is skipped, the location question is allowed. Ends on the alarm list; a refused login
        /// throws with the alert's text.
        /// </summary>
        public static void LogIn(AppProcess app, string user, string password)
        {
            OpenPasswordForm(app);
            Do(app, "type Email " + user);
            Do(app, "type Password " + password);
            var mark = Send(app, "tap Sign in");
            while (true)
            {
                var screen = WaitForPage(app, mark, AlarmsPage, RolesPopup, SitesPopup, TrackerPopup, LoginPage + " ==\n", Alert);
                if (screen.StartsWith(AlarmsPage))
                {
                    AnswerLocationQuestion(app, "Allow");
                    return;
                }
                if (screen.Contains(Alert))
                    throw new InvalidOperationException("The login was refused:\n" + screen);
                if (screen.StartsWith(LoginPage))
                {
                    // Still signing in.
                    Thread.Sleep(200);
                    continue;
                }
                if (screen.StartsWith(TrackerPopup))
                {
                    mark = Send(app, "tap Skip");
                    continue;
                }
                // Roles and sites: the first row, then Enter.
                var row = Regex.Match(screen, @"\[(\d+)\] StackLayout[^\n]*\(tap\)");
                if (!row.Success)
                    throw new InvalidOperationException("The popup has no rows:\n" + screen);
                Do(app, "tap " + row.Groups[1].Value);
                mark = Send(app, "tap Enter");
            }
        }

        /// <summary>
        /// The first-run setup and a login; ends on the alarm list.
        /// </summary>
        public static void SetUpAndLogIn(AppProcess app, StubServer server, string user, string password)
        {
            SetUp(app, server);
            LogIn(app, user, password);
        }

        /// <summary>
        /// The alarm list asks once for the location when the user's role reports positions; the question comes
        /// just after the list shows. Answers it with the button when it comes within two seconds.
        /// </summary>
        public static void AnswerLocationQuestion(AppProcess app, string button)
        {
            var mark = Send(app, $"wait {LocationQuestion} 2");
            WaitForPage(app, mark, "== ", "(no change)");
            if (!app.Output.Substring(mark).Contains("did not show"))
                Do(app, "answer " + button);
        }

        /// <summary>
        /// On the login page: when the server has sign-in providers, the page hides the password form behind a
        /// link once it has asked for them; the link is then tapped.
        /// </summary>
        public static void OpenPasswordForm(AppProcess app)
        {
            WaitForPage(app, 0, LoginPage);
            var mark = Send(app, "wait Log in with email and password 10");
            WaitForPage(app, mark, "== ", "(no change)");
            if (!app.Output.Substring(mark).Contains("did not show"))
                Do(app, "tap Log in with email and password");
        }

        /// <summary>
        /// Sends a command and waits until the app has printed its outcome; throws when the host could not do it.
        /// Returns the screen as printed last (the one before the command when it changed nothing).
        /// </summary>
        public static string Do(AppProcess app, string command)
        {
            var mark = Send(app, command);
            var screen = WaitForPage(app, mark, "== ", "(no change)");
            if (screen.Length == 0)
                screen = LastPrint(app.Output);
            var failure = app.Output.Substring(mark).Split('\n').FirstOrDefault(l => l.StartsWith("! "));
            if (failure != null)
                throw new InvalidOperationException($"\"{command}\" failed: {failure}\n{LastPrint(app.Output)}");
            return screen;
        }

        /// <summary>
        /// The number of the screen's line that the pattern finds: the first number it captures, or, when it captures
        /// none, the number in front of it.
        /// </summary>
        public static string Number(string screen, string pattern)
        {
            var match = Regex.Match(screen, pattern.Contains(@"(\d+)") ? pattern : @"\[(\d+)\] " + pattern);
            Xunit.Assert.True(match.Success, $"No line matches {pattern}:\n{screen}");
            return match.Groups[1].Value;
        }

        /// <summary>
        /// Sends a command; returns the mark in the output from which its outcome is printed.
        /// </summary>
        public static int Send(AppProcess app, string command)
        {
            var mark = app.Output.Length;
            app.Send(command);
            return mark;
        }

        /// <summary>
        /// Waits until, after the mark, the last print starts with one of the texts (a page's header such as
        /// AlarmsPage, "== " for any print, or "(no change)"), or contains one that starts with "== " (a dialog's
        /// header such as Alert); returns that print.
        /// </summary>
        public static string WaitForPage(AppProcess app, int mark, params string[] texts)
        {
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                var printed = app.Output.Substring(mark);
                var screen = LastPrint(printed);
                if (texts.Any(t => screen.StartsWith(t) || (t.StartsWith("== ") && screen.Contains("\n" + t)))
                    || (texts.Contains("(no change)") && printed.Contains("(no change)")))
                {
                    // A print comes line by line; it is read once the output has been still for a moment.
                    var length = app.Output.Length;
                    Thread.Sleep(300);
                    if (app.Output.Length == length)
                        return LastPrint(app.Output.Substring(mark));
                    continue;
                }
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException($"None of {string.Join(", ", texts)} showed. The app printed:\n{app.Output}");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Waits until, after the mark, the last screen printed starts with one of the texts: a page's or a dialog's
        /// header (a dialog counts as its own screen here), "==" for any print, or "(no change)"; returns that screen.
        /// </summary>
        public static string WaitForScreen(AppProcess app, int mark, params string[] starts)
        {
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                var printed = app.Output.Substring(mark);
                var screen = LastScreen(printed);
                if (starts.Any(s => screen.StartsWith(s)) || (starts.Contains("(no change)") && printed.Contains("(no change)")))
                {
                    // A print comes line by line; the screen is read once the output has been still for a moment.
                    var length = app.Output.Length;
                    Thread.Sleep(300);
                    if (app.Output.Length == length)
                        return LastScreen(app.Output.Substring(mark));
                    continue;
                }
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException($"None of {string.Join(", ", starts)} showed. The app printed:\n{app.Output}");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The last screen in the text, from its last header on: a page, or the dialog on top of it.
        /// </summary>
        public static string LastScreen(string printed)
        {
            if (printed.StartsWith("== ") && !printed.Contains("\n== "))
                return printed;
            var at = printed.LastIndexOf("\n== ", StringComparison.Ordinal);
            return at < 0 ? string.Empty : printed.Substring(at + 1);
        }

        /// <summary>
        /// The last print in the text: from the last page header on, with the dialog printed over the page.
        /// </summary>
        public static string LastPrint(string printed)
        {
            var headers = Regex.Matches(printed, @"^== (?!Alert|ActionSheet|Prompt)", RegexOptions.Multiline);
            return headers.Count == 0 ? string.Empty : printed.Substring(headers[headers.Count - 1].Index);
        }
    }
}
