/*
 * Settings page that builds its compiled XAML controls, then binds them to a view model.
 */
using Veltelio;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPageBase
    {
        public SettingsPage()
        {
            InitializeComponent();
            // Each page instance gets its own new view model for its bindings.
            this.BindingContext = new SettingsViewModel();
        }
    }
}
