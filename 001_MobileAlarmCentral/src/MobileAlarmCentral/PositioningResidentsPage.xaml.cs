/*
 * Compiled XAML page that loads its layout, then binds it to its own newly created
 * PositioningResidentsViewModel instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositioningResidentsPage : ContentPageBase
    {
        public PositioningResidentsPage()
        {
            InitializeComponent();

            BindingContext = new PositioningResidentsViewModel();
        }
    }
}
