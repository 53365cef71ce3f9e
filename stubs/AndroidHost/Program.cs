// Stands in for an Android phone with 002's app installed: starts the app as the launcher does, prints each page it shows as text and reads the user's taps and typing from standard input.
//
// Start:  dotnet run --project stubs/AndroidHost
//
// After the app shows a new page (or an alert), the page is printed: its type and title, then one
// numbered line per thing on it (menu, tabs, toolbar items, labels, entries, buttons, switches,
// pickers, list items ...), then any alert, action sheet or prompt with its buttons. After each
// command the page is printed again once it has settled. Commands, one per line; <target> is a
// line's number from the last print, or its text (label, button text, placeholder, hint, title):
//
//   tap <target>            tap it: button, toolbar/menu item, list item, tab, "menu", tappable text
//   type <number> <text>    put text into an entry/editor/search bar, choose a picker option,
//                           or set a date (2024-01-31), time (13:45) or number
//   enter <target>          press the keyboard's enter key in an entry/editor/search bar
//   toggle <target>         flip a switch or check box
//   answer <button>         tap a button of the alert/action sheet on top; for a prompt, the text
//                           to type and accept (or its cancel button's text)
//   back                    the back button
//   wait <text> [seconds]   wait (default 20 s) until the screen shows the text
//   show                    print the page again
//   quit                    leave (so does the end of the input)
//
// Lines starting with # are ignored. Errors are printed as "! ..." and the host goes on.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var output = Console.Out;
            Host host;
            try
            {
                host = Host.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("! the app did not start: " + e);
                return 1;
            }
            host.Looper.UnhandledException += (_, e) => Console.Error.WriteLine("! unhandled exception on the main thread: " + e);
            HeadlessScreen.UriOpened += (_, uri) => Console.Error.WriteLine("(the app opened " + uri + ")");

            if (!host.WaitFor(() => HeadlessScreen.CurrentPage != null, TimeSpan.FromSeconds(60)))
                Console.Error.WriteLine("! the app shows no page");

            // Prints the settled page; the watcher prints on its own when the shown page or the
            // dialog on top changes while the user reads.
            object printLock = new object();
            string lastPrinted = null;
            object shownPage = null;
            object shownDialog = null;
            (object, object) Shown() => host.Invoke(() => ((object)HeadlessScreen.CurrentPage, (object)HeadlessScreen.Dialogs.FirstOrDefault()));
            void Print(bool always)
            {
                lock (printLock)
                {
                    string text = host.WaitForQuiet();
                    (shownPage, shownDialog) = Shown();
                    if (!always && text == lastPrinted)
                        return;
                    lastPrinted = text;
                    output.Write(text);
                    output.Flush();
                }
            }

            var watcher = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(200);
                    var (page, dialog) = Shown();
                    if (page != shownPage || dialog != shownDialog)
                        Print(false);
                }
            }) { IsBackground = true, Name = "screen watcher" };
            Print(true);
            watcher.Start();

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (Console.IsInputRedirected)
                    output.WriteLine("> " + line);
                string command = line.Split(' ')[0].ToLowerInvariant();
                string rest = line.Substring(command.Length).Trim();
                try
                {
                    switch (command)
                    {
                        case "tap":
                            host.Tap(rest);
                            break;
                        case "type":
                        {
                            int space = rest.IndexOf(' ');
                            string target = space < 0 ? rest : rest.Substring(0, space);
                            host.Type(target, space < 0 ? "" : rest.Substring(space + 1));
                            break;
                        }
                        case "enter":
                            host.Enter(rest);
                            break;
                        case "toggle":
                            host.Toggle(rest);
                            break;
                        case "answer":
                            host.Answer(rest);
                            break;
                        case "back":
                            host.Back();
                            break;
                        case "wait":
                        {
                            var seconds = 20.0;
                            var words = rest.Split(' ');
                            if (words.Length > 1 && double.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s))
                            {
                                seconds = s;
                                rest = string.Join(" ", words.Take(words.Length - 1));
                            }
                            if (!host.WaitForText(rest, TimeSpan.FromSeconds(seconds)))
                                Console.Error.WriteLine($"! \"{rest}\" did not show within {seconds} s");
                            break;
                        }
                        case "show":
                            Print(true);
                            continue;
                        case "quit":
                        case "exit":
                            host.Dispose();
                            return 0;
                        default:
                            Console.Error.WriteLine("! unknown command: " + command + " (tap, type, enter, toggle, answer, back, wait, show, quit)");
                            continue;
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("! " + (e is InvalidOperationException && e.InnerException != null ? e.InnerException.Message : e.Message));
                    continue;
                }
                Print(false);
            }
            host.Dispose();
            return 0;
        }
    }
}
