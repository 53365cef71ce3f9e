/*
 * Shows one tracker device's details by wrapping the passed device view model in a details view
 * model that becomes the page's binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackerDeviceDetailsPage : ContentPageBase
    {
        public TrackerDeviceDetailsPage(TrackerDeviceViewModel trackerDeviceViewModel)
        {
            InitializeComponent();
            BindingContext = new TrackerDeviceDetailsViewModel(trackerDeviceViewModel);
        }
    }
}
