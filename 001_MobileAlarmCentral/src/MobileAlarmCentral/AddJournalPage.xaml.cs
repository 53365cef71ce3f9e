/*
 * Builds one AddJournalViewModel from either a live alarm or a past history event, together with
 * the journal site settings and view type. It makes that model the page's binding context, starts
 * it when the page appears and stops it when the page disappears.
 */
using Veltelio.UnityWebService.Client;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A journal entry for a live alarm that has just been deactivated, or for a past event from the
    /// alarm history.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddJournalPage : ContentPageBase
    {
        /// <summary>
        /// Kept alongside BindingContext so the lifecycle overrides reach the same instance the
        /// XAML binds to.
        /// </summary>
        private readonly AddJournalViewModel _addJournalViewModel;

        public AddJournalPage(HealthcareAlarmOrAlert alarmOrAlert, JournalSiteConfigEntry journalSiteConfigEntry, AlarmViewType alarmViewType)
        {
            InitializeComponent();

            BindingContext = _addJournalViewModel = new AddJournalViewModel(alarmOrAlert, journalSiteConfigEntry, alarmViewType);
        }

        public AddJournalPage(HistoricEventItemDto historicEvent, JournalSiteConfigEntry journalSiteConfigEntry, AlarmViewType alarmViewType)
        {
            InitializeComponent();

            BindingContext = _addJournalViewModel = new AddJournalViewModel(historicEvent, journalSiteConfigEntry, alarmViewType);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _addJournalViewModel.Start();
        }

        protected override void OnDisappearing()
        {
            // Stopped before the base call, the reverse of the order OnAppearing uses.
            _addJournalViewModel.Stop();
            base.OnDisappearing();
        }
    }
}
