/*
 * Builds the page's compiled XAML view and binds it to the view model passed to the constructor.
 */
using MobileAlarmCentral.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeDetailsPage : ContentPageBase
    {
        public EmployeeDetailsPage(EmployeeDetailsViewModel employeeDetailsViewModel)
        {
            InitializeComponent();
            // XAML bindings without their own source resolve against this view model.
            BindingContext = employeeDetailsViewModel;
        }
    }
}
