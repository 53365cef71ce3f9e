using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Asks for the reason and the solution before the alarm of the details page is deactivated.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddDeactivationDetailsPage : ContentPageBase
    {
        public AddDeactivationDetailsPage(AlarmDetailsViewModel alarmDetailsViewModel)
        {
            InitializeComponent();

            BindingContext = new AddDeactivationDetailsViewModel(alarmDetailsViewModel);
        }
    }
}
