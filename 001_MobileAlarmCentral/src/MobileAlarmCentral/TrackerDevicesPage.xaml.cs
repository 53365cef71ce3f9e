/*
 * Creates its own view model as the binding context, starting it each time the page appears and
 * stopping it when the page disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackerDevicesPage : ContentPageBase
    {
        private TrackerDevicesViewModel _trackerDevicesViewModel;
        public TrackerDevicesPage()
        {
            InitializeComponent();

            // The same instance is kept in the field so the appear and disappear handlers can
            // reach it.
            BindingContext = _trackerDevicesViewModel = new TrackerDevicesViewModel();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            _trackerDevicesViewModel.Start();
        }

        protected override void OnDisappearing()
        {
            // Stop runs before the base handler, the reverse of OnAppearing, where Start runs
            // after it.
            _trackerDevicesViewModel.Stop();
            base.OnDisappearing();
        }
    }
}
