/*
 * Builds the page from its compiled XAML and binds it to a new view model wrapping the report
 * object passed in.
 */
using MobileAlarmCentral.ViewModels.Positioning;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportWrongPosition : ContentPageBase
    {
        public ReportWrongPosition(ReportWrongPositionObject reportWrongPositionObject)
        {
            InitializeComponent();
            // Each page instance gets its own view model built from that object.
            BindingContext = new ReportWrongPositionViewModel(reportWrongPositionObject);
        }
    }
}
