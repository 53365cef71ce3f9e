/*
 * Displays one site zone by loading the compiled XAML layout, then binding it to a view model
 * built from that zone.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResidentsZoneDetailsPage : ContentPageBase
    {
        public ResidentsZoneDetailsPage(Veltelio.UnityWebService.Client.SiteZoneDto zone)
        {
            InitializeComponent();

            BindingContext = new ResidentsZoneDetailsViewModel(zone);
        }
    }
}
