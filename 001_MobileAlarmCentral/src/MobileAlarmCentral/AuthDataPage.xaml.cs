/*
 * Builds the compiled XAML page and gives it its own new AuthDataViewModel as binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.ComboBox;
using Xamarin.Essentials;
using Veltelio;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthDataPage : ContentPageBase
    {
        public AuthDataPage()
        {
            InitializeComponent();

            // Each page instance gets a separate view model.
            BindingContext = new AuthDataViewModel();
        }
    }
}
