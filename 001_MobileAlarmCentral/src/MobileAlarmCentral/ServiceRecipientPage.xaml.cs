/*
 * A XAML-compiled page that gives itself a fresh ServiceRecipientViewModel as binding context each
 * time it appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceRecipientPage : ContentPageBase
    {
        public ServiceRecipientPage()
        {
            InitializeComponent();
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each appearance replaces the previous view model, so state from an earlier visit is
            // not kept.
            BindingContext = new ServiceRecipientViewModel();
        }
    }
}
