// Stands in for an Android phone with 002's app installed: starts the app as the launcher does, prints each page it shows as text and reads the user's taps and typing from standard input.
//
// Start:  dotnet run --project stubs/AndroidHost
//
// After the app shows a new page (or an alert), the page is printed: its type and title, then one
// numbered line per thing on it (menu, tabs, toolbar items, labels, entries, buttons, switches,
// pickers, list items ...), then any alert, action sheet or prompt with its buttons. After each
// command the page is printed again once it has settled. A page that was on top only briefly
// before it (a splash) is told of as "(showed <type>)". Commands, one per line; <target> is a
// line's number from the last print, or its text (label, button text, placeholder, hint, title):
//
//   tap <target>            tap it: button, toolbar/menu item, list item, tab, "menu", tappable text
//   longpress <target>      long press it (a view the app listens to for long clicks)
//   type <number> <text>    put text into an entry/editor/search bar, choose a picker option,
//                           or set a date (2024-01-31), time (13:45) or number; a one-word
//                           name (placeholder, hint, title) may stand for the number
//   enter <target>          press the keyboard's enter key in an entry/editor/search bar
//   toggle <target>         flip a switch or check box
//   answer <button>         tap a button of the alert/action sheet on top; for a prompt, the text
//                           to type and accept (or its cancel button's text)
//   back                    the back button
//   wait <text> [seconds]   wait (default 20 s) until the screen shows the text
//   show                    print the page again
//   sip <caller> [name]     the SIP network: an INVITE from <caller> (sip:user@host:port) rings the phone
//   sip bye                 the SIP network: the caller of the last INVITE hangs up
//   push <json>             the push service: a data message {"key":"value",...} for the phone's push token
//   volume <n>              the volume keys: sets the media volume to step n (0 = muted) as the user does
//   quit                    leave (so does the end of the input)
//
// Lines starting with # are ignored. A command that fails prints "! ..." and the host goes on;
// exceptions that escape the app's work on the main thread go to standard error.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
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
            // Pages that came to the top since the last print, so one shown only briefly (a splash) is still told of.
            var pagesShown = new ConcurrentQueue<Xamarin.Forms.Page>();
            HeadlessScreen.PageShown += (_, page) => pagesShown.Enqueue(page);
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
            int printCount = 0;
            object shownPage = null;
            object shownDialog = null;
            (object, object) Shown() => host.Invoke(() => ((object)HeadlessScreen.CurrentPage, (object)HeadlessScreen.Dialogs.FirstOrDefault()));
            // always: print even if unchanged. printsBefore: the count when a command began; if the
            // watcher has printed since, that print showed the command's outcome already.
            void Print(bool always, int printsBefore = -1)
            {
                lock (printLock)
                {
                    if (printsBefore >= 0 && printsBefore != printCount)
                        return;
                    string text = host.WaitForQuiet();
                    (shownPage, shownDialog) = Shown();
                    var passed = new List<Xamarin.Forms.Page>();
                    while (pagesShown.TryDequeue(out var page))
                        passed.Add(page);
                    if (!always && text == lastPrinted)
                    {
                        if (printsBefore >= 0)
                            output.WriteLine("(no change)");
                        return;
                    }
                    lastPrinted = text;
                    printCount++;
                    foreach (var page in passed.Where(p => p != shownPage))
                        output.WriteLine($"(showed {page.GetType().FullName})");
                    output.Write(text);
                    output.Flush();
                }
            }

            var watcher = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(200);
                    lock (printLock)
                    {
                        var (page, dialog) = Shown();
                        if (page != shownPage || dialog != shownDialog)
                            Print(false);
                    }
                }
            }) { IsBackground = true, Name = "screen watcher" };
            Print(true);
            watcher.Start();

            string line;
            long lastInvite = -1;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (Console.IsInputRedirected)
                    output.WriteLine("> " + line);
                int printsBefore = printCount;
                string command = line.Split(' ')[0].ToLowerInvariant();
                string rest = line.Substring(command.Length).Trim();
                try
                {
                    switch (command)
                    {
                        case "tap":
                            host.Tap(rest);
                            break;
                        case "longpress":
                            host.LongPress(rest);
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
                                output.WriteLine($"! \"{rest}\" did not show within {seconds} s");
                            break;
                        }
                        case "show":
                            Print(true);
                            continue;
                        case "sip":
                        {
                            var sipLib = PortSip.Droid.PortSipLib.Current ?? throw new InvalidOperationException("The phone has no SIP stack running.");
                            if (rest == "bye")
                            {
                                sipLib.ReceiveBye(lastInvite);
                                break;
                            }
                            int space = rest.IndexOf(' ');
                            lastInvite = sipLib.ReceiveInvite(space < 0 ? rest : rest.Substring(0, space), space < 0 ? "" : rest.Substring(space + 1), false);
                            if (lastInvite < 0)
                                throw new InvalidOperationException($"The phone is not registered on the SIP server ({lastInvite}).");
                            break;
                        }
                        case "push":
                            if (!Firebase.Messaging.FirebaseMessaging.DeliverMessage(System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(rest)))
                                throw new InvalidOperationException("The phone has no push token; nothing was delivered.");
                            break;
                        case "volume":
                            ((Android.Media.AudioManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.AudioService))
                                .SetStreamVolume(Android.Media.Stream.Music, int.Parse(rest, CultureInfo.InvariantCulture), 0);
                            break;
                        case "quit":
                        case "exit":
                            return Close(host);
                        default:
                            output.WriteLine("! unknown command: " + command + " (tap, type, enter, toggle, answer, back, wait, show, sip, push, volume, quit)");
                            continue;
                    }
                }
                catch (Exception e)
                {
                    output.WriteLine("! " + (e is InvalidOperationException && e.InnerException != null ? e.InnerException.Message : e.Message));
                    continue;
                }
                Print(false, printsBefore);
            }
            return Close(host);
        }

        /// <summary>Closes the app's activities and ends the process, with whatever threads the app still runs.</summary>
        private static int Close(Host host)
        {
            host.Dispose();
            Console.Out.Flush();
            Environment.Exit(0);
            return 0;
        }
    }
}
