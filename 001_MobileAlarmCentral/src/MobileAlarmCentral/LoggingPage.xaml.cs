/*
 * Builds the logging page from its compiled XAML and binds it to a fresh LoggingViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoggingPage : ContentPageBase
	{
		public LoggingPage()
		{
			InitializeComponent();
			// Each page instance creates its own view model, so no state is shared.
			BindingContext = new LoggingViewModel();
		}
	}
}
