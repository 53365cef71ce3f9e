// Stands in for the Android device that runs 002's app: starts the MainLauncher activity and the activities it starts, runs the main thread, and lets a person or a test look at the screen and tap, type and answer on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    /// <summary>
    /// The app's process: one main thread for the life of the process, as Forms and Android keep
    /// their state in statics. Start launches the app, Dispose closes its activities; a later
    /// Start launches it again in the same process. All members may be called from any thread;
    /// the work is done on the main thread.
    /// </summary>
    public class Host : IDisposable
    {
        private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(20);
        private static readonly object s_startLock = new object();
        private static MainLooper s_looper;

        private readonly List<Activity> _activities = new List<Activity>();
        private ScreenText _lastScreen;

        private Host()
        {
        }

        public MainLooper Looper { get; private set; }

        /// <summary>The activity on top, or null when every activity has finished.</summary>
        public Activity CurrentActivity => Looper.Invoke(() => _activities.LastOrDefault());

        /// <summary>The Forms page the user sees.</summary>
        public Page CurrentPage => Looper.Invoke(() =>
        {
            HeadlessScreen.Update();
            return HeadlessScreen.CurrentPage;
        });

        /// <summary>The alert, action sheet or prompt on top of the page, if any.</summary>
        public DialogRequest CurrentDialog => HeadlessScreen.Dialogs.FirstOrDefault();

        /// <summary>Exceptions that escaped work on the main thread.</summary>
        public IReadOnlyList<Exception> Errors => Looper.Errors;

        /// <summary>
        /// Starts the app as the launcher does: the activity marked MainLauncher in the app
        /// assembly (002's MobileAlarmCentral.Droid unless another is given) is created on a new
        /// main thread, then OnCreate(null) and OnResume.
        /// </summary>
        public static Host Start(Assembly appAssembly = null)
        {
            appAssembly = appAssembly ?? Assembly.Load("MobileAlarmCentral.Droid");
            Type launcher = appAssembly.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && t.GetCustomAttributes<ActivityAttribute>(false).Any(a => a.MainLauncher))
                ?? throw new InvalidOperationException($"{appAssembly.GetName().Name} has no activity with MainLauncher = true.");

            // On Android the app's files folder is also its personal (documents) folder; here .NET takes
            // that folder from HOME, so HOME is the app's data folder (MAC_APP_DATA), as on the phone.
            string dataFolder = new Android.App.Application().FilesDir.AbsolutePath;
            Environment.SetEnvironmentVariable("MAC_APP_DATA", dataFolder);
            Environment.SetEnvironmentVariable("HOME", dataFolder);
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dataFolder, "Documents"));

            lock (s_startLock)
            {
                if (s_looper == null)
                {
                    s_looper = new MainLooper();
                    s_looper.Start();
                }
            }
            var host = new Host { Looper = s_looper };
            host.Looper.Invoke(() =>
            {
                Android.App.Application.Context = new Android.App.Application();
                Android.App.Application.MainThread = host.Looper;
                Android.App.Application.ActivityStarter = intent => host.Looper.Post(() => host.StartActivity(intent));
                Android.App.Application.ActivityFinisher = activity => host.Looper.Post(() => host.FinishActivity(activity));
                host.StartActivity(new Intent(Android.App.Application.Context, launcher) { Action = "android.intent.action.MAIN" });
            });
            return host;
        }

        /// <summary>Creates the intent's activity and brings it to the top, as the activity manager does, honouring ClearTop and SingleTop.</summary>
        private void StartActivity(Intent intent)
        {
            Type type = intent.Component;
            if (type == null)
            {
                // An intent for another app (settings screens, the dialer ...): the phone opens that app.
                Console.Error.WriteLine($"(the app opened {intent.Action} {intent.Data})".Replace(" )", ")"));
                return;
            }
            var existing = _activities.LastOrDefault(a => a.GetType() == type);
            if (existing != null && intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                foreach (var above in _activities.SkipWhile(a => a != existing).Skip(1).Reverse().ToList())
                    Destroy(above);
                if (intent.Flags.HasFlag(ActivityFlags.SingleTop))
                {
                    existing.PerformNewIntent(intent);
                    existing.PerformResume();
                    return;
                }
                Destroy(existing);
            }
            else if (existing != null && existing == _activities.LastOrDefault() && intent.Flags.HasFlag(ActivityFlags.SingleTop))
            {
                existing.PerformNewIntent(intent);
                return;
            }

            _activities.LastOrDefault()?.PerformPause();
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            _activities.Add(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
                activity.PerformResume();
        }

        private void FinishActivity(Activity activity)
        {
            if (!_activities.Contains(activity))
                return;
            bool wasTop = activity == _activities.Last();
            Destroy(activity);
            if (wasTop && _activities.Count > 0)
                _activities.Last().PerformResume();
            HeadlessScreen.Update();
        }

        private void Destroy(Activity activity)
        {
            if (activity == _activities.LastOrDefault())
                activity.PerformPause();
            _activities.Remove(activity);
            activity.PerformDestroy();
        }

        /// <summary>The page (and the dialog on top of it) as numbered lines; the numbers are what Tap, Type and Toggle take.</summary>
        public string Render()
        {
            return Looper.Invoke(() =>
            {
                HeadlessScreen.Update();
                _lastScreen = ScreenText.Build(HeadlessScreen.CurrentPage, HeadlessScreen.Dialogs);
                return _lastScreen.Text;
            });
        }

        /// <summary>
        /// The line named by its number in the last Render, or by text: a line whose text,
        /// placeholder, hint or title equals it (case ignored), else one that contains it;
        /// lines that can be acted on win, then the first in page order. Null if none.
        /// </summary>
        public ScreenNode Find(string target)
        {
            return Looper.Invoke(() =>
            {
                HeadlessScreen.Update();
                if (int.TryParse(target, NumberStyles.None, CultureInfo.InvariantCulture, out int index))
                {
                    _lastScreen = _lastScreen ?? ScreenText.Build(HeadlessScreen.CurrentPage, HeadlessScreen.Dialogs);
                    return _lastScreen.Nodes.FirstOrDefault(n => n.Index == index);
                }
                var screen = ScreenText.Build(HeadlessScreen.CurrentPage, HeadlessScreen.Dialogs);
                var text = target.Trim();
                var exact = screen.Nodes.Where(n => n.Names.Any(name => string.Equals(name, text, StringComparison.OrdinalIgnoreCase))).ToList();
                var candidates = exact.Count > 0 ? exact
                    : screen.Nodes.Where(n => n.Names.Any(name => name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
                return candidates.FirstOrDefault(n => n.Kind != NodeKind.Text) ?? candidates.FirstOrDefault();
            });
        }

        private ScreenNode FindOrThrow(string target)
        {
            return Find(target) ?? throw new ArgumentException(int.TryParse(target, out _)
                ? $"The screen has no line [{target}]."
                : $"Nothing on the screen is named \"{target}\".");
        }

        /// <summary>Taps the line: clicks a button, toolbar or menu item, taps a list item, tab or gesture, toggles a switch; a line that does nothing passes the tap to the item or tappable area around it.</summary>
        public void Tap(string target)
        {
            var node = FindOrThrow(target);
            Looper.Invoke(() => Tap(node));
        }

        /// <summary>Long presses the line: a long click on its element's native view (or the item or area around it).</summary>
        public void LongPress(string target)
        {
            var node = FindOrThrow(target);
            Looper.Invoke(() =>
            {
                for (var n = node; n != null; n = n.Parent)
                {
                    if (HeadlessScreen.GetView(n.Target as VisualElement)?.PerformLongClick() == true)
                        return;
                }
                throw new InvalidOperationException($"Long pressing [{node.Index}] {node.Description} does nothing.");
            });
        }

        private static void Tap(ScreenNode node)
        {
            switch (node.Kind)
            {
                case NodeKind.Button:
                    if (!((VisualElement)node.Target).IsEnabled)
                        throw new InvalidOperationException($"[{node.Index}] is disabled.");
                    ((IButtonController)node.Target).SendClicked();
                    return;
                case NodeKind.ToolbarItem:
                case NodeKind.MenuItem:
                    var menuItem = (MenuItem)node.Target;
                    if (!menuItem.IsEnabled)
                        throw new InvalidOperationException($"[{node.Index}] is disabled.");
                    ((IMenuItemController)menuItem).Activate();
                    return;
                case NodeKind.Tab:
                    node.TabOwner.CurrentPage = (Page)node.Target;
                    return;
                case NodeKind.FlyoutToggle:
                    var flyoutPage = (FlyoutPage)node.Target;
                    flyoutPage.IsPresented = !flyoutPage.IsPresented;
                    return;
                case NodeKind.Toggle:
                    Toggle(node);
                    return;
                case NodeKind.Item:
                    TapItem(node);
                    return;
                case NodeKind.Tappable:
                    if (node.Target is Span span)
                    {
                        foreach (var tap in span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                            tap.SendTapped(node.SpanLabel);
                        return;
                    }
                    var view = (View)node.Target;
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                    return;
            }
            if (node.Parent != null)
            {
                Tap(node.Parent);
                return;
            }
            throw new InvalidOperationException($"Tapping [{node.Index}] {node.Description} does nothing.");
        }

        private static void TapItem(ScreenNode node)
        {
            if (node.ItemsOwner is ListView listView)
            {
                listView.NotifyRowTapped(node.GroupIndex, node.ItemIndex, (Cell)node.Target);
                return;
            }
            var view = node.Target as View;
            var taps = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            if (taps != null && taps.Count > 0)
            {
                foreach (var tap in taps)
                    tap.SendTapped(view);
                return;
            }
            if (node.ItemsOwner is SelectableItemsView selectable)
            {
                switch (selectable.SelectionMode)
                {
                    case SelectionMode.Single:
                        selectable.SelectedItem = node.Item;
                        return;
                    case SelectionMode.Multiple:
                        if (selectable.SelectedItems.Contains(node.Item))
                            selectable.SelectedItems.Remove(node.Item);
                        else
                            selectable.SelectedItems.Add(node.Item);
                        return;
                }
            }
        }

        /// <summary>Types text into an Entry, Editor or SearchBar (replacing what it held), chooses a Picker option by its text, or sets a date, time or number.</summary>
        public void Type(string target, string text)
        {
            var node = FindOrThrow(target);
            Looper.Invoke(() =>
            {
                if (node.Target is VisualElement visual && !visual.IsEnabled)
                    throw new InvalidOperationException($"[{node.Index}] is disabled.");
                switch (node.Target)
                {
                    case Entry entry when entry.IsReadOnly:
                    case Editor editor when editor.IsReadOnly:
                        throw new InvalidOperationException($"[{node.Index}] is read-only.");
                    case InputView input:
                        input.Text = text;
                        return;
                    case EntryCell entryCell:
                        entryCell.Text = text;
                        return;
                    case Picker picker:
                        int index = picker.Items.ToList().FindIndex(i => string.Equals(i?.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase));
                        if (index < 0)
                            throw new ArgumentException($"The picker has no option \"{text}\" (options: {string.Join(" | ", picker.Items)}).");
                        picker.SelectedIndex = index;
                        return;
                    case DatePicker datePicker:
                        datePicker.Date = DateTime.Parse(text, CultureInfo.InvariantCulture).Date;
                        return;
                    case TimePicker timePicker:
                        timePicker.Time = TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                        return;
                    case Slider slider:
                        slider.Value = double.Parse(text, CultureInfo.InvariantCulture);
                        return;
                    case Stepper stepper:
                        stepper.Value = double.Parse(text, CultureInfo.InvariantCulture);
                        return;
                }
                throw new InvalidOperationException($"[{node.Index}] {node.Description} takes no typing.");
            });
        }

        /// <summary>Presses the keyboard's enter key in an Entry, Editor or SearchBar (Completed, or the search button).</summary>
        public void Enter(string target)
        {
            var node = FindOrThrow(target);
            Looper.Invoke(() =>
            {
                switch (node.Target)
                {
                    case SearchBar searchBar:
                        ((ISearchBarController)searchBar).OnSearchButtonPressed();
                        return;
                    case Entry entry:
                        entry.SendCompleted();
                        return;
                    case Editor editor:
                        editor.SendCompleted();
                        return;
                    case EntryCell entryCell:
                        entryCell.SendCompleted();
                        return;
                }
                throw new InvalidOperationException($"[{node.Index}] {node.Description} has no enter key.");
            });
        }

        /// <summary>Flips a Switch, CheckBox or on/off control; checks a RadioButton.</summary>
        public void Toggle(string target)
        {
            var node = FindOrThrow(target);
            Looper.Invoke(() => Toggle(node));
        }

        private static void Toggle(ScreenNode node)
        {
            if (node.Target is VisualElement visual && !visual.IsEnabled)
                throw new InvalidOperationException($"[{node.Index}] is disabled.");
            switch (node.Target)
            {
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return;
                case CheckBox checkBox:
                    checkBox.IsChecked = !checkBox.IsChecked;
                    return;
                case RadioButton radio:
                    radio.IsChecked = true;
                    return;
                case SwitchCell switchCell:
                    switchCell.On = !switchCell.On;
                    return;
            }
            if (node.Kind == NodeKind.Tappable && node.Target is View view && ScreenText.OnOffState(view) != null)
            {
                Tap(node);
                return;
            }
            var property = ScreenText.OnOffProperty(node.Target);
            if (property != null)
            {
                property.SetValue(node.Target, !(bool)property.GetValue(node.Target));
                return;
            }
            throw new InvalidOperationException($"[{node.Index}] {node.Description} can't be toggled.");
        }

        /// <summary>Taps a button of the alert, action sheet or prompt on top (for a prompt, any text other than its cancel button is typed and accepted).</summary>
        public void Answer(string answer)
        {
            var dialog = CurrentDialog ?? throw new InvalidOperationException("No alert, action sheet or prompt is on the screen.");
            Looper.Invoke(() => dialog.Answer(answer));
        }

        /// <summary>Presses the back button: it cancels a dialog on top, else goes to the activity (which pops a page, closes the flyout or finishes).</summary>
        public void Back()
        {
            Looper.Invoke(() =>
            {
                var dialog = HeadlessScreen.Dialogs.FirstOrDefault();
                if (dialog != null)
                {
                    dialog.Answer(dialog.Cancel ?? dialog.Buttons.Last());
                    return;
                }
                var activity = _activities.LastOrDefault() ?? throw new InvalidOperationException("No activity is on the screen.");
                activity.OnBackPressed();
            });
        }

        /// <summary>Waits until the condition (run on the main thread) holds; false on timeout.</summary>
        public bool WaitFor(Func<bool> condition, TimeSpan? timeout = null)
        {
            var deadline = DateTime.UtcNow + (timeout ?? DefaultTimeout);
            while (true)
            {
                if (Looper.Invoke(() =>
                {
                    HeadlessScreen.Update();
                    return condition();
                }))
                    return true;
                if (DateTime.UtcNow >= deadline)
                    return false;
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits until the screen shows this text somewhere (case ignored).</summary>
        public bool WaitForText(string text, TimeSpan? timeout = null)
        {
            return WaitFor(() => ScreenText.Build(HeadlessScreen.CurrentPage, HeadlessScreen.Dialogs)
                .Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0, timeout);
        }

        /// <summary>Waits until the shown page is a TPage and returns it; null on timeout.</summary>
        public TPage WaitForPage<TPage>(TimeSpan? timeout = null) where TPage : Page
        {
            return WaitFor(() => HeadlessScreen.CurrentPage is TPage, timeout) ? (TPage)CurrentPage : null;
        }

        /// <summary>Waits until the shown page's type has this name (short or full); null on timeout.</summary>
        public Page WaitForPage(string typeName, TimeSpan? timeout = null)
        {
            bool found = WaitFor(() => HeadlessScreen.CurrentPage != null
                && (HeadlessScreen.CurrentPage.GetType().Name == typeName || HeadlessScreen.CurrentPage.GetType().FullName == typeName), timeout);
            return found ? CurrentPage : null;
        }

        /// <summary>Waits until an alert, action sheet or prompt is on the screen; null on timeout.</summary>
        public DialogRequest WaitForDialog(TimeSpan? timeout = null)
        {
            return WaitFor(() => HeadlessScreen.Dialogs.Count > 0, timeout) ? CurrentDialog : null;
        }

        /// <summary>
        /// Waits until the main thread has nothing to do and the screen text stays the same for
        /// the quiet time (work on other threads, such as network calls, may still change it later).
        /// </summary>
        public string WaitForQuiet(TimeSpan? quiet = null, TimeSpan? timeout = null)
        {
            var quietTime = quiet ?? TimeSpan.FromMilliseconds(300);
            var deadline = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(2));
            string last = Render();
            var since = DateTime.UtcNow;
            while (DateTime.UtcNow < deadline)
            {
                Thread.Sleep(50);
                string now = Render();
                if (now != last || !Looper.IsIdle)
                {
                    last = now;
                    since = DateTime.UtcNow;
                }
                else if (DateTime.UtcNow - since >= quietTime)
                {
                    break;
                }
            }
            return last;
        }

        public T Invoke<T>(Func<T> func) => Looper.Invoke(func);

        public void Invoke(Action action) => Looper.Invoke(action);

        /// <summary>Closes the app: dismisses its dialogs (as the back button does) and destroys its activities.</summary>
        public void Dispose()
        {
            Looper.Invoke(() =>
            {
                foreach (var dialog in HeadlessScreen.Dialogs)
                    dialog.Answer(dialog.Cancel ?? dialog.Buttons.Last());
                foreach (var activity in _activities.AsEnumerable().Reverse().ToList())
                    Destroy(activity);
                HeadlessScreen.Update();
            });
        }
    }
}
