/*
 * Code-behind for a page derived from ContentPageBase; its constructor only loads the page's
 * compiled XAML layout.
 */
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicSetupPage : ContentPageBase
    {
        public BasicSetupPage()
        {
            // Creates the controls declared in the paired XAML; named elements stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
