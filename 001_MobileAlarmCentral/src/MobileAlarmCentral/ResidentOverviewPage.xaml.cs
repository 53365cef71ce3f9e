/*
 * Code-behind for a XAML-compiled page whose constructor only builds the layout declared in its
 * markup.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResidentOverviewPage : TabbedPageBase
    {
        public ResidentOverviewPage()
        {
            // Creates the elements declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
