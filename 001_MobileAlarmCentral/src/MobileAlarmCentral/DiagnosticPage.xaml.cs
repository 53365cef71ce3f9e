/*
 * Runs diagnostics for a host by binding a DiagnosticViewModel and executing its launch command
 * whenever the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagnosticPage : LazyLoadedContentPage, IPage
    {
        DiagnosticViewModel _diagnosticViewModel;

        public DiagnosticPage(string hostname)
        {
            InitializeComponent();
            // One view model instance is stored in the field and used as the binding context, so
            // Start drives the same object the view binds to.
            BindingContext = _diagnosticViewModel = new DiagnosticViewModel(hostname);
            Content = new DiagnosticContentView();
        }

        public DiagnosticPage()
        {
            InitializeComponent();
            // The hostname passed to the view model is null, and this constructor sets no Content.
            BindingContext = _diagnosticViewModel = new DiagnosticViewModel(null);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Diagnostics relaunch on every appearance, not just the first.
            Start();
        }

        public void Start()
        {
            _diagnosticViewModel.LaunchDiagnosticCommand.Execute(null);
        }

        public void Stop()
        {
        }
    }
}
