// Stands in for the phone's screen under Xamarin.Forms.Platform.Android: which pages are shown (with their renderers, IsPlatformEnabled and Appearing/Disappearing) and which alerts, action sheets and prompts wait for the user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class HeadlessScreen
    {
        private static readonly object s_subscriber = new object();
        private static readonly object s_lock = new object();
        private static readonly List<DialogRequest> s_dialogs = new List<DialogRequest>();
        private static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> s_renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        private static readonly ConditionalWeakTable<Cell, object> s_appearedRows = new ConditionalWeakTable<Cell, object>();
        private static List<Page> s_shown = new List<Page>();
        private static Page s_root;

        /// <summary>The activity whose application is on the screen.</summary>
        public static FormsAppCompatActivity Activity { get; internal set; }

        /// <summary>The page the user sees: the top modal page or the main page, down through navigation, tabs and flyout.</summary>
        public static Page CurrentPage { get; private set; }

        /// <summary>Alerts, action sheets and prompts waiting for an answer, oldest first; the first one is on top.</summary>
        public static IReadOnlyList<DialogRequest> Dialogs
        {
            get { lock (s_lock) return s_dialogs.ToList(); }
        }

        /// <summary>Raised on the main thread when another page comes to the top of the screen, however briefly.</summary>
        public static event EventHandler<Page> PageShown;

        /// <summary>Raised when the app asks the system to open a uri (a browser, the dialer ...).</summary>
        public static event EventHandler<Uri> UriOpened;

        internal static void OnUriOpened(Uri uri)
        {
            UriOpened?.Invoke(null, uri);
        }

        internal static void SubscribeDialogs()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(s_subscriber, Page.AlertSignalName, (page, args) => AddDialog(new DialogRequest(args)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(s_subscriber, Page.ActionSheetSignalName, (page, args) => AddDialog(new DialogRequest(args)));
            MessagingCenter.Subscribe<Page, PromptArguments>(s_subscriber, Page.PromptSignalName, (page, args) => AddDialog(new DialogRequest(args)));
        }

        private static void AddDialog(DialogRequest dialog)
        {
            lock (s_lock)
                s_dialogs.Add(dialog);
        }

        internal static void RemoveDialog(DialogRequest dialog)
        {
            lock (s_lock)
                s_dialogs.Remove(dialog);
        }

        /// <summary>
        /// Brings the screen up to date with the application's pages, as the renderers do when a
        /// page is set, pushed or popped: a page that comes on the screen gets IsPlatformEnabled
        /// (which lets its waiting DisplayAlert calls through), Appearing and the renderers
        /// registered for its views; a page that leaves it gets Disappearing. Main thread only.
        /// </summary>
        public static void Update()
        {
            var activity = Activity;
            Application application = activity?.FormsApplication;
            Page root = null;
            if (application != null && !activity.IsFinishing)
            {
                var modalStack = application.NavigationProxy.ModalStack;
                root = modalStack.Count > 0 ? modalStack[modalStack.Count - 1] : application.MainPage;
            }

            var shown = new List<Page>();
            Collect(root, shown);
            var previous = s_shown;
            var previousRoot = s_root;
            s_shown = shown;
            s_root = root;
            var previousPage = CurrentPage;
            CurrentPage = Leaf(root);
            if (CurrentPage != null && CurrentPage != previousPage)
                PageShown?.Invoke(null, CurrentPage);

            for (int i = previous.Count - 1; i >= 0; i--)
            {
                if (!shown.Contains(previous[i]))
                    previous[i].SendDisappearing();
            }
            if (root != null && root != previousRoot)
            {
                var screen = Device.Info.ScaledScreenSize;
                root.IsPlatformEnabled = true;
                root.Layout(new Rectangle(0, 0, screen.Width, screen.Height));
            }
            foreach (var page in shown)
                CreateRenderers(page);
            foreach (var page in shown)
            {
                if (!previous.Contains(page))
                {
                    page.IsPlatformEnabled = true;
                    page.SendAppearing();
                }
            }
        }

        private static void Collect(Page page, List<Page> shown)
        {
            if (page == null)
                return;
            shown.Add(page);
            switch (page)
            {
                case FlyoutPage flyoutPage:
                    Collect(flyoutPage.Flyout, shown);
                    Collect(flyoutPage.Detail, shown);
                    break;
                case IPageContainer<Page> container:
                    Collect(container.CurrentPage, shown);
                    break;
            }
        }

        private static Page Leaf(Page page)
        {
            switch (page)
            {
                case FlyoutPage flyoutPage:
                    return Leaf(flyoutPage.IsPresented ? flyoutPage.Flyout : flyoutPage.Detail) ?? page;
                case IPageContainer<Page> container when container.CurrentPage != null:
                    return Leaf(container.CurrentPage);
                default:
                    return page;
            }
        }

        /// <summary>
        /// Raises ItemAppearing for each row of a shown list that has not appeared yet, as the list's
        /// renderer does when it puts a row on the screen; rows of a new items source appear anew.
        /// </summary>
        private static void AppearRows(ListView listView)
        {
            var controller = (IListViewController)listView;
            var items = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            var rows = new List<Cell>();
            if (listView.IsGroupingEnabled)
            {
                for (int g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    for (int i = 0; i < group.Count; i++)
                        rows.Add(group[i]);
                }
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                    rows.Add(items[i]);
            }
            foreach (var cell in rows)
            {
                if (!s_appearedRows.TryGetValue(cell, out _))
                {
                    s_appearedRows.Add(cell, null);
                    controller.SendCellAppearing(cell);
                }
            }
        }

        /// <summary>The native view of a shown element (its renderer), or null.</summary>
        public static global::Android.Views.View GetView(VisualElement element)
        {
            return element != null && s_renderers.TryGetValue(element, out var renderer) ? renderer as global::Android.Views.View : null;
        }

        private sealed class EffectControlProvider : IEffectControlProvider
        {
            private readonly global::Android.Views.ViewGroup _container;

            public EffectControlProvider(global::Android.Views.ViewGroup container)
            {
                _container = container;
            }

            public void RegisterEffect(Effect effect)
            {
                if (effect is PlatformEffect platformEffect)
                    platformEffect.SetContainer(_container);
            }
        }

        /// <summary>Gives each view of the page its renderer (the registered one, or the default), once.</summary>
        private static void CreateRenderers(Element element)
        {
            if (element is VisualElement visualElement && !(element is Page) && !s_renderers.TryGetValue(visualElement, out _))
            {
                var rendererType = Registrar.Registered.GetHandlerTypeForObject(visualElement);
                IVisualElementRenderer renderer = new DefaultRenderer(Activity);
                if (rendererType != null && typeof(IVisualElementRenderer).IsAssignableFrom(rendererType))
                    renderer = (IVisualElementRenderer)Activator.CreateInstance(rendererType, (global::Android.Content.Context)Activity);
                renderer.SetElement(visualElement);
                s_renderers.Add(visualElement, renderer);
                // As a renderer does: the element's platform effects get the renderer's view as their container and are attached.
                EffectUtilities.RegisterEffectControlProvider(new EffectControlProvider(renderer as global::Android.Views.ViewGroup), null, visualElement);
            }
            if (element is ListView listView)
                AppearRows(listView);
            foreach (var child in element.LogicalChildren)
            {
                if (!(child is Page))
                    CreateRenderers(child);
            }
        }
    }

    public enum DialogKind
    {
        Alert,
        ActionSheet,
        Prompt,
    }

    /// <summary>An alert, action sheet or prompt on the screen; Answer is the user's tap on one of its buttons.</summary>
    public class DialogRequest
    {
        private readonly AlertArguments _alert;
        private readonly ActionSheetArguments _actionSheet;
        private readonly PromptArguments _prompt;

        internal DialogRequest(AlertArguments args)
        {
            Kind = DialogKind.Alert;
            _alert = args;
            Title = args.Title;
            Message = args.Message;
            Cancel = args.Cancel;
            Buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList();
        }

        internal DialogRequest(ActionSheetArguments args)
        {
            Kind = DialogKind.ActionSheet;
            _actionSheet = args;
            Title = args.Title;
            Cancel = args.Cancel;
            var buttons = (args.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null).ToList();
            if (args.Destruction != null)
                buttons.Add(args.Destruction);
            if (args.Cancel != null)
                buttons.Add(args.Cancel);
            Buttons = buttons;
        }

        internal DialogRequest(PromptArguments args)
        {
            Kind = DialogKind.Prompt;
            _prompt = args;
            Title = args.Title;
            Message = args.Message;
            Cancel = args.Cancel;
            Placeholder = args.Placeholder;
            InitialValue = args.InitialValue;
            Buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList();
        }

        public DialogKind Kind { get; }

        public string Title { get; }

        public string Message { get; }

        public string Cancel { get; }

        public string Placeholder { get; }

        public string InitialValue { get; }

        /// <summary>The buttons in the order the dialog shows them.</summary>
        public IReadOnlyList<string> Buttons { get; }

        /// <summary>
        /// Taps the button with this text (case is ignored). For a prompt, the cancel button's
        /// text cancels it and any other text is what the user typed before tapping accept.
        /// </summary>
        public void Answer(string answer)
        {
            Action setResult;
            switch (Kind)
            {
                case DialogKind.Alert:
                    if (Same(answer, _alert.Accept))
                        setResult = () => _alert.SetResult(true);
                    else if (Same(answer, _alert.Cancel))
                        setResult = () => _alert.SetResult(false);
                    else
                        throw new ArgumentException($"The alert has no button \"{answer}\".");
                    break;
                case DialogKind.ActionSheet:
                    string button = Buttons.FirstOrDefault(b => Same(answer, b))
                        ?? throw new ArgumentException($"The action sheet has no button \"{answer}\".");
                    setResult = () => _actionSheet.SetResult(button);
                    break;
                default:
                    string text = Same(answer, _prompt.Cancel) ? null : answer;
                    setResult = () => _prompt.SetResult(text);
                    break;
            }
            HeadlessScreen.RemoveDialog(this);
            setResult();
        }

        private static bool Same(string a, string b) => b != null && string.Equals(a?.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
    }
}
