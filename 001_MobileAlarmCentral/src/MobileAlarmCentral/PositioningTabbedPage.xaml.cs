/*
 * Builds a tabbed page whose tabs depend on flags in its binding context view model, adding
 * resident, employee and device positioning pages in that order with localized titles. When the
 * selected tab changes, the parent view model is given that tab's own view model as its current
 * model.
 */
using MobileAlarmCentral.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PositioningTabbedPage : TabbedPageBase
	{
        /// <summary>
        /// Re-read on every access; yields null when the binding context is not this view model
        /// type.
        /// </summary>
        private BaseTabbedSearchViewModel _positioningViewModel => BindingContext as BaseTabbedSearchViewModel;
		public PositioningTabbedPage()
		{
			InitializeComponent ();

            // The flags are read right after InitializeComponent, so a suitable binding context
            // must already be set by then.
            if (_positioningViewModel.IsResidentsPositioningExists)
            {
                Children.Add(new PositioningResidentsPage
                {
                    Title = AppResources.Resident
                });
            }
            
            if (_positioningViewModel.IsEmployeesPositioningExists)
            {
                Children.Add(new PositioningEmployeesPage
                {
                    Title = AppResources.Employee
                });
            }
            
            if (_positioningViewModel.IsDevicePositioningExists)
            {
                Children.Add(new PositioningEquipmentPage
                {
                    Title = AppResources.Device
                });
            }
        }
        
        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            // Becomes null if the selected tab's binding context is not a BaseSearchViewModel.
            _positioningViewModel.CurrentModel = CurrentPage.BindingContext as BaseSearchViewModel;
        }
    }
}
