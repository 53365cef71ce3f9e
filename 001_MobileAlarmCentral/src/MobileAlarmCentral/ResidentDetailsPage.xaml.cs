/*
 * Shows one alarm entry user's details by wrapping the given DTO in a ResidentDetailsViewModel and
 * binding the compiled XAML page to it.
 */
using Veltelio.UnityWebService.Client;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResidentDetailsPage : ContentPageBase
    {
        public ResidentDetailsPage(AlarmEntryUserDto alarmEntryUserDto)
        {
            InitializeComponent();
            // Each page instance gets its own view model, built from the DTO passed to the
            // constructor.
            BindingContext = new ResidentDetailsViewModel(alarmEntryUserDto);
        }
    }
}
