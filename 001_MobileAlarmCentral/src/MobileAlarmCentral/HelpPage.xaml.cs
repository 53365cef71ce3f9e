/*
 * Loads the help screen's compiled XAML layout and binds it to a new HelpViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPage : ContentPageBase
    {
        public HelpPage()
        {
            InitializeComponent();
            // Each page gets its own view model, and child elements from the XAML inherit this
            // binding context.
            BindingContext = new HelpViewModel();
        }
    }
}
