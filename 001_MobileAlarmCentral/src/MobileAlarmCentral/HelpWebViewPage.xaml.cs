/*
 * Shows help content by binding its compiled XAML layout to the supplied web-view view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpWebViewPage : ContentPageBase
    {
        public HelpWebViewPage(BaseWebViewViewModel baseWebViewViewModel)
        {
            InitializeComponent();
            // Child elements inherit this context, so their XAML bindings read from this view
            // model.
            BindingContext = baseWebViewViewModel;
        }
    }
}
