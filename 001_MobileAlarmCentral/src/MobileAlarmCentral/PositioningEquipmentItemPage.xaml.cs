/*
 * Displays one device through a view model built from it and bound to the page, starting that view
 * model each time the page appears and stopping it each time it disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;

using Veltelio.UnityWebService.Client;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositioningEquipmentItemPage : ContentPageBase
    {
        PositioningEquipmentItemViewModel _positioningEquipmentItemViewModel;

        public PositioningEquipmentItemPage(DeviceEntry device)
        {
            InitializeComponent();
            // Keeping the same instance in the field lets the lifecycle overrides reach it without
            // casting BindingContext.
            BindingContext = _positioningEquipmentItemViewModel = new PositioningEquipmentItemViewModel(device);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _positioningEquipmentItemViewModel.Start();
        }

        protected override void OnDisappearing()
        {
            // Stop runs before the base call, the reverse of the order used when appearing.
            _positioningEquipmentItemViewModel.Stop();

            base.OnDisappearing();
        }
    }
}
