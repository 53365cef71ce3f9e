/*
 * Creates the compiled XAML page and binds it to a new PositioningEquipmentViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositioningEquipmentPage : ContentPageBase
    {
        public PositioningEquipmentPage()
        {
            InitializeComponent();
            // Each page instance gets its own view model.
            BindingContext = new PositioningEquipmentViewModel();
        }
    }
}
