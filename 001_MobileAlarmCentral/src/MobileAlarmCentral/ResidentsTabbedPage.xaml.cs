/*
 * Builds a tabbed page with a service recipient tab and a resident tab, and whenever the selected
 * tab changes, hands the newly shown tab's search view model to the page's own view model.
 */
using MobileAlarmCentral.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResidentsTabbedPage : TabbedPageBase
	{
		BaseTabbedSearchViewModel _positioningViewModel => BindingContext as BaseTabbedSearchViewModel;

		public ResidentsTabbedPage()
		{
			InitializeComponent();

			Children.Add(new ServiceRecipientPage { Title = "Service Recipient" });
			Children.Add(new ResidentsPage { Title = AppResources.Resident });
		}

        protected override void OnCurrentPageChanged()
        {
			base.OnCurrentPageChanged();
			// The "as" cast sets CurrentModel to null when the shown tab's binding context is not
			// a BaseSearchViewModel.
			_positioningViewModel.CurrentModel = CurrentPage.BindingContext as BaseSearchViewModel;
        }
    }
}
