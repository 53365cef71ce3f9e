/*
 * Loads the page's compiled XAML markup, then binds it to a new PositioningEmployeesViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositioningEmployeesPage : ContentPageBase
    {
        public PositioningEmployeesPage()
        {
            InitializeComponent();
            // Each page instance creates its own view model.
            BindingContext = new PositioningEmployeesViewModel();
        }
    }
}
