/*
 * A popup for choosing an alarm location: tapping an item closes it with that item's view model as
 * the result, and tapping the empty area closes it with null.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms.Xaml;
using Label = Xamarin.Forms.Label;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmLocationsPopup : Popup
    {
        
        public AlarmLocationsPopup()
        {
            InitializeComponent();
        }

        void EmptyBox_Tapped(object sender, System.EventArgs e)
        {            
            Dismiss(null);            
        }
                
        void Item_Tapped(object sender, System.EventArgs e)
        {
            // If the sender is not a Label or its binding context is not an
            // AlarmLocationViewModel, x is null and the popup closes as if cancelled.
            var x = (sender as Label)?.BindingContext as AlarmLocationViewModel;            
            Dismiss(x);
        }
    }
}
