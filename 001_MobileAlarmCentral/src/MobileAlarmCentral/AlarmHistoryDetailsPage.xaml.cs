using Veltelio.UnityWebService.Client;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    /// <summary>
    /// One past alarm from the alarm history: when and by whom it was handled, and its journal
    /// entries; a journal entry can be added when the site's journal setup allows it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmHistoryDetailsPage : ContentPageBase
    {
        private readonly AlarmHistoryDetailsViewModel _alarmHistoryDetailsViewModel;

        public AlarmHistoryDetailsPage(HistoricEventItemDto historicEvent)
        {
            InitializeComponent();

            BindingContext = _alarmHistoryDetailsViewModel = new AlarmHistoryDetailsViewModel(historicEvent, AlarmViewType.HistoryDetails);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _alarmHistoryDetailsViewModel.Start();
        }

        protected override void OnDisappearing()
        {
            _alarmHistoryDetailsViewModel.Stop();
            base.OnDisappearing();
        }
    }
}
