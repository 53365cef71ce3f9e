/*
 * Code-behind for a page whose compiled XAML layout binds to the web view view model passed into
 * its constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        public WebViewPage(BaseWebViewViewModel baseWebViewViewModel)
        {
            InitializeComponent();
            BindingContext = baseWebViewViewModel;
        }
    }
}
