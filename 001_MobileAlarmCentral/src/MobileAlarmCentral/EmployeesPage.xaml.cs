/*
 * Code-behind for a Xamarin.Forms page that loads its compiled XAML and binds it to a new
 * EmployeesViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeesPage : ContentPageBase
    {
        public EmployeesPage()
        {
            InitializeComponent();
            // Each page instance creates its own view model, so pages share no state.
            BindingContext = new EmployeesViewModel();
        }
    }
}
