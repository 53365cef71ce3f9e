/*
 * Code-behind for a Xamarin.Forms content view laid out in XAML.
 */
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public partial class DiagnosticContentView : ContentView
    {
        public DiagnosticContentView()
        {
            // Loads the XAML layout, so its controls exist only after this call.
            InitializeComponent();
        }
    }
}
