/*
 * Shows one event user's positioning view, using a view model built from the user, resident flag
 * and trigger component that is started when the page appears and stopped when it disappears.
 */
using Veltelio.UnityWebService.Client;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositioningUserItemPage : ContentPageBase
    {
        private PositioningUserItemViewModel _positioningUserItemViewModel;

        public PositioningUserItemPage(EventUserDto user, bool isResident, TriggerComponent component)
        {
            InitializeComponent();

            // The bound view model is also kept in the field so the appearing and disappearing
            // handlers can start and stop it.
            BindingContext = _positioningUserItemViewModel = new PositioningUserItemViewModel(user, isResident, component);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _positioningUserItemViewModel.Start();
        }

        protected override void OnDisappearing()
        {
            _positioningUserItemViewModel.Stop();

            base.OnDisappearing();
        }
    }
}
