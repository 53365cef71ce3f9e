/*
 * A popup page listing tracker devices that fades its content in on appearing and keeps exactly
 * one device selected by clearing every device's flag before marking the tapped one.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackerDevicesPopupPage : PopupPageBase
    {

        public TrackerDevicesPopupPage()
        {
            InitializeComponent();
        }

        protected override Task OnAppearingAnimationEndAsync()
        {
            return Content.FadeTo(1, 250);
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(1, 250);
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Clearing all flags first keeps at most one device selected; the page's binding
            // context must be a BaseLoginViewModel.
            foreach (var item in (this.BindingContext as BaseLoginViewModel).TrackerDevices)
            {
                item.IsSelected = false;
            }

            // The tapped StackLayout's own binding context is the device row that gets selected.
            var trackerDeviceViewModel = (sender as StackLayout).BindingContext as TrackerDeviceViewModel;

            trackerDeviceViewModel.IsSelected = true;
        }
    }
}
