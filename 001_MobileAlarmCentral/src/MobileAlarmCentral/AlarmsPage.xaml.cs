using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using MobileAlarmCentral.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The live list of alarms and alerts, one AlarmView row each. While the page is shown it
    /// follows the alarm client's updates and removals and counts each row's time up every second.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmsPage : ContentPageBase
    {
        private readonly AlarmsViewModel _alarmsViewModel;
        private readonly ObservableCollection<AlarmViewModel> _alarms = new ObservableCollection<AlarmViewModel>();
        private CancellationTokenSource _cancellationTokenSource;

        public AlarmsPage()
        {
            InitializeComponent();

            BindingContext = _alarmsViewModel = new AlarmsViewModel();
            alarmsListView.ItemsSource = _alarms;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            _cancellationTokenSource = new CancellationTokenSource();
            _alarmsViewModel.OnStart(_cancellationTokenSource.Token);
            _alarmsViewModel.UpdateNoAlarmsTextAndImage(!_alarms.Any(), false);

            var cancellationToken = _cancellationTokenSource.Token;
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (cancellationToken.IsCancellationRequested)
                    return false;

                foreach (var alarm in _alarms)
                    alarm.UpdateTimeElapsed();
                return true;
            });

            var client = App.Client;
            if (client == null)
                return;

            client.AlarmOrAlertUpdated += OnAlarmOrAlertUpdated;
            client.AlarmOrAlertRemoved += OnAlarmOrAlertRemoved;

            try
            {
                // The current alarms arrive through the update handler.
                await client.SynchronizeExistingAlarmsAndAlertsAsync();
            }
            catch (Exception ex)
            {
                BackLog.AddBackLogDebug(ex.ToString());
            }

            _alarmsViewModel.UpdateNoAlarmsTextAndImage(!_alarms.Any(), true);
        }

        protected override void OnDisappearing()
        {
            _cancellationTokenSource?.Cancel();
            _alarmsViewModel.OnStop();

            var client = App.Client;
            if (client != null)
            {
                client.AlarmOrAlertUpdated -= OnAlarmOrAlertUpdated;
                client.AlarmOrAlertRemoved -= OnAlarmOrAlertRemoved;
            }

            base.OnDisappearing();
        }

        /// <summary>
        /// A known alarm is updated in place; a new one goes to the top of the list.
        /// </summary>
        private void OnAlarmOrAlertUpdated(object sender, HealthcareAlarmOrAlertEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var alarm = _alarms.FirstOrDefault(a => a.AlarmOrAlert.AlarmOrAlert.Id == e.AlarmOrAlert.AlarmOrAlert.Id);
                if (alarm != null)
                    alarm.UpdateAlarm(e.AlarmOrAlert);
                else
                    _alarms.Insert(0, new AlarmViewModel(e.AlarmOrAlert, AlarmViewType.Default));

                _alarmsViewModel.UpdateNoAlarmsTextAndImage(false, true);
            });
        }

        private void OnAlarmOrAlertRemoved(object sender, HealthcareAlarmOrAlertEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var alarm = _alarms.FirstOrDefault(a => a.AlarmOrAlert.AlarmOrAlert.Id == e.AlarmOrAlert.AlarmOrAlert.Id);
                if (alarm != null)
                    _alarms.Remove(alarm);

                _alarmsViewModel.UpdateNoAlarmsTextAndImage(!_alarms.Any(), true);
            });
        }
    }
}
