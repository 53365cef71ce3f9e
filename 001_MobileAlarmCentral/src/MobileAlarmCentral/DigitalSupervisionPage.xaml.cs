/*
 * Shows a view model built from a base view model and call option, and blocks the back button.
 * When the call option's transport is HTTP, the view model starts as the page appears and stops as
 * it disappears. For other transports, the public Start and Stop run only when called from outside
 * the page.
 */
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DigitalSupervisionPage : ContentPageBase
    {
        private DigitalSupervisionViewModel _digitalSupervisionViewModel;

        public DigitalSupervisionPage(BaseViewModel viewModel, CallOption callOption)
        {
            InitializeComponent();

            // The same instance is kept in the field so the appear and disappear handlers can
            // reach it without casting BindingContext.
            BindingContext = _digitalSupervisionViewModel = new DigitalSupervisionViewModel(viewModel, callOption);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the back button never leaves this
            // page.
            return true;
        }

        protected override void OnAppearing()
        {
            if (_digitalSupervisionViewModel.CallOption.Transport == AudioVideoTransport.Http)
            {
                Start();
            }
        }

        protected override void OnDisappearing()
        {
            if (_digitalSupervisionViewModel.CallOption.Transport == AudioVideoTransport.Http)
            {
                Stop();
            }
        }

        public void Start()
        {
            _digitalSupervisionViewModel.Start();
        }

        public void Stop()
        {
            _digitalSupervisionViewModel.Stop();
        }
    }
}
