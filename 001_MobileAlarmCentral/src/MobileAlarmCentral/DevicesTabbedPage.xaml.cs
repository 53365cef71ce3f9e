/*
 * Tabbed page whose own view model follows the selected tab: on each tab switch, the tab's search
 * view model becomes the page view model's current model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DevicesTabbedPage : TabbedPageBase
    {
        private BaseTabbedSearchViewModel _devicesViewModel => BindingContext as BaseTabbedSearchViewModel;

        public DevicesTabbedPage()
        {
            InitializeComponent();

            Children.Add(new TrackerDevicesPage
            {
                Title = Resx.AppResources.Employee
            });
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // BindingContext must already be a BaseTabbedSearchViewModel here; a tab whose context
            // isn't a BaseSearchViewModel sets CurrentModel to null.
            _devicesViewModel.CurrentModel = CurrentPage.BindingContext as BaseSearchViewModel;
        }
    }
}
