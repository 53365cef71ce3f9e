/*
 * Each appearance starts the view model, takes its cancellation token, and runs a one-second timer
 * that ticks every row until that token is cancelled. It then subscribes to the alarm client and
 * asks it to resend the current alarms. Those arrive through the same update handler that adds or
 * refreshes rows, and rows present before the resend but not named in it are dropped. Every list
 * change runs on the main thread, and rows are matched by alarm id. Disappearing removes the
 * subscriptions and then stops the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileAlarmCentral.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    /// <summary>
    /// The live list of alarms and alerts, one AlarmView row each. While the page is shown it
    /// follows the alarm client's updates and removals and its connection state, and counts each
    /// row's time up every second.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmsPage : ContentPageBase
    {
        private readonly AlarmsViewModel _alarmsViewModel;

        public AlarmsPage()
        {
            InitializeComponent();

            BindingContext = _alarmsViewModel = new AlarmsViewModel();
        }

        /// <summary>
        /// A fresh array on each read, so a held copy such as rowsBefore does not change when rows
        /// are later added or removed.
        /// </summary>
        private AlarmView[] Rows => AlarmsList.Children.OfType<AlarmView>().ToArray();

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            _alarmsViewModel.Start();
            var cancellationToken = _alarmsViewModel.CancellationTokenSource.Token;
            _alarmsViewModel.OnStart(cancellationToken);
            _alarmsViewModel.UpdateNoAlarmsTextAndImage(!Rows.Any(), false);

            // Returning false ends Device.StartTimer's repetition, so the timer stops on the first
            // tick after the token is cancelled.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (cancellationToken.IsCancellationRequested)
                    return false;

                foreach (var row in Rows)
                    row.Model.UpdateTimeElapsed();
                return true;
            });

            var client = App.Client;
            // Without a client the timer still runs, but nothing is subscribed or synchronised,
            // and the final no-alarms update is skipped.
            if (client == null)
                return;

            client.AlarmOrAlertUpdated += OnAlarmOrAlertUpdated;
            client.AlarmOrAlertRemoved += OnAlarmOrAlertRemoved;
            client.TcpConnected += OnTcpConnected;

            try
            {
                // The current alarms arrive through the update handler; a row that none of them
                // matches was removed while another page was shown.
                var rowsBefore = Rows;
                var reportedIds = new HashSet<Guid>();
                // Locked because the client may raise the event off the main thread while the
                // removal below reads the set on the main thread.
                EventHandler<HealthcareAlarmOrAlertEventArgs> onReported = (s, e) => { lock (reportedIds) reportedIds.Add(e.AlarmOrAlert.AlarmOrAlert.Id); };
                client.AlarmOrAlertUpdated += onReported;
                try
                {
                    await client.SynchronizeExistingAlarmsAndAlertsAsync();
                }
                finally
                {
                    client.AlarmOrAlertUpdated -= onReported;
                }

                // Example: the list has rows A, B and C before the sync, and the sync reports A
                // and C, so only B is removed. Rows added during the sync are not in rowsBefore,
                // so they stay.
                Device.BeginInvokeOnMainThread(() =>
                {
                    AlarmView[] goneRows;
                    lock (reportedIds)
                        goneRows = rowsBefore.Where(r => !reportedIds.Contains(r.Model.AlarmOrAlert.AlarmOrAlert.Id)).ToArray();
                    foreach (var row in goneRows)
                        AlarmsList.Children.Remove(row);
                });
            }
            catch (Exception ex)
            {
                // When the sync fails, no rows are removed, and the no-alarms state is still
                // refreshed below.
                BackLog.AddBackLogDebug(ex.ToString());
            }

            Device.BeginInvokeOnMainThread(() => _alarmsViewModel.UpdateNoAlarmsTextAndImage(!Rows.Any(), true));
        }

        protected override void OnDisappearing()
        {
            var client = App.Client;
            if (client != null)
            {
                // OnAppearing subscribes again on each appearance, so skipping these removals
                // would make every handler run twice after the page returns.
                client.AlarmOrAlertUpdated -= OnAlarmOrAlertUpdated;
                client.AlarmOrAlertRemoved -= OnAlarmOrAlertRemoved;
                client.TcpConnected -= OnTcpConnected;
            }

            _alarmsViewModel.OnStop();
            _alarmsViewModel.Stop();

            base.OnDisappearing();
        }

        private AlarmView FindRow(HealthcareAlarmOrAlert alarmOrAlert)
        {
            return Rows.FirstOrDefault(r => r.Model.AlarmOrAlert.AlarmOrAlert.Id == alarmOrAlert.AlarmOrAlert.Id);
        }

        /// <summary>
        /// A known alarm is updated in place; a new one goes to the top of the list.
        /// </summary>
        private void OnAlarmOrAlertUpdated(object sender, HealthcareAlarmOrAlertEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var row = FindRow(e.AlarmOrAlert);
                if (row != null)
                    row.Model.UpdateAlarm(e.AlarmOrAlert);
                else
                    AlarmsList.Children.Insert(0, new AlarmView(e.AlarmOrAlert));

                _alarmsViewModel.UpdateNoAlarmsTextAndImage(false, true);
            });
        }

        private void OnAlarmOrAlertRemoved(object sender, HealthcareAlarmOrAlertEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var row = FindRow(e.AlarmOrAlert);
                if (row != null)
                    AlarmsList.Children.Remove(row);

                _alarmsViewModel.UpdateNoAlarmsTextAndImage(!Rows.Any(), true);
            });
        }

        private void OnTcpConnected(bool isConnected)
        {
            Device.BeginInvokeOnMainThread(() => _alarmsViewModel.OnTcpConnected(isConnected));
        }
    }
}
