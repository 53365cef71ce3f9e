/*
 * Code-behind for a BoxView whose appearance comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertiesDividerView : BoxView
	{
		public PropertiesDividerView()
		{
			// Applies the XAML-declared settings to this view.
			InitializeComponent();
		}
	}
}
