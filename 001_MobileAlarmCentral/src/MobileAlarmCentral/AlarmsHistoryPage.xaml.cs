using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Past alarms of the site, a page at a time; scrolling near the end loads the next page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmsHistoryPage : ContentPageBase
    {
        private readonly AlarmsHistoryViewModel _alarmsHistoryViewModel;

        public AlarmsHistoryPage()
        {
            InitializeComponent();

            // AlarmsHistoryViewModel, so a journal entry written from the history refreshes this list.
            BindingContext = _alarmsHistoryViewModel = new AlarmsHistoryViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _alarmsHistoryViewModel.Start();
            // Loads the current page; a page already loaded is not fetched again.
            _alarmsHistoryViewModel.RefreshCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            _alarmsHistoryViewModel.Stop();

            base.OnDisappearing();
        }
    }
}
