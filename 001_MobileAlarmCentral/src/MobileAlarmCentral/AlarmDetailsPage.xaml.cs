/*
 * Shows the details of one healthcare alarm or alert through a view model built from it and a view
 * type. The view model runs only while the page is visible, and a removed alarm's page drops
 * itself from the navigation stack.
 */
using Microsoft.AppCenter.Analytics;
using Veltelio;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmDetailsPage : ContentPageBase
    {
        private AlarmDetailsViewModel _alarmDetailsViewModel;

        public AlarmDetailsPage(HealthcareAlarmOrAlert alarmOrAlert, AlarmViewType alarmViewType) : this()
        {
            // The field and the binding share one instance, so Start and Stop act on the model the
            // page displays.
            BindingContext = _alarmDetailsViewModel = new AlarmDetailsViewModel(alarmOrAlert, alarmViewType);

            // iOS keeps both toolbar items primary; other platforms move them to the secondary
            // area.
            tiShowRules.Order = Device.RuntimePlatform == Device.iOS ? ToolbarItemOrder.Primary : ToolbarItemOrder.Secondary;
            tiHelp.Order = Device.RuntimePlatform == Device.iOS ? ToolbarItemOrder.Primary : ToolbarItemOrder.Secondary;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Start();
        }

        protected override void OnDisappearing()
        {
            Stop();
            base.OnDisappearing();
        }

        public void Start()
        {
            _alarmDetailsViewModel.Start();
        }

        public void Stop()
        {
            _alarmDetailsViewModel.Stop();

            // Checked after Stop, so a removed alarm's page leaves the back stack rather than
            // being returned to.
            if (_alarmDetailsViewModel.IsRemoved)
                Navigation.RemovePage(this);
        }
    }
}
