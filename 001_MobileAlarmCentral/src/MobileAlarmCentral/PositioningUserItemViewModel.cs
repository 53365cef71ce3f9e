/*
 * Shows the indoor positions of one user and lets them be reported as wrong.
 * UpdateIndoorPositionAsync fetches the positions by user id and picks an error text. It replaces
 * IndoorPositions on the main thread and returns the server's delay until a new tracking position
 * is available. ReportWrongPositionCommand takes the newest entry in IndoorPositions and the
 * trigger component given to the constructor, builds a report from them and navigates to the
 * report page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class PositioningUserItemViewModel : BasePositioningItemViewModel
    {
        private EventUserDto model;
        public EventUserDto Model
        {
            get => model;
            private set
            {
                if (Object.Equals(model, value)) return;
                model = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<IndoorPositionViewModel> indoorPositions;
        public ObservableCollection<IndoorPositionViewModel> IndoorPositions
        {
            get => indoorPositions;
            private set
            {
                if (Object.Equals(IndoorPositions, value)) return;
                indoorPositions = value;
                OnPropertyChanged();
            }
        }

        private TriggerComponent component;

        /// <summary>
        /// Private and set only from the constructor. Its value is passed on to the wrong-position
        /// report as the trigger component.
        /// </summary>
        private TriggerComponent Component
        {
            get => component;
            set
            {
                if (component == value)
                    return;

                component = value;
                OnPropertyChanged();
            }
        }

        public PositioningUserItemViewModel(EventUserDto user, bool isResident, TriggerComponent component)
        {
            Model = user;
            IsResident = isResident;
            Component = component;
        }

        protected override async Task<TimeSpan?> UpdateIndoorPositionAsync()
        {
            // The token comes from the inherited CancellationTokenSource, so cancelling that
            // source cancels this request. After ConfigureAwait(false) the rest of the method may
            // run off the UI thread.
            var response = await AppClient.GetUserIndoorPositionAsync(Model.UserId.ToString(), CancellationTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false);

            // The text depends on whether the user has devices usable for positioning. With
            // devices, the "no position found" text is used with ItemType lower-cased; without
            // them, the "not registered" text is used. It is set on every call, even when
            // positions are returned.
            if (response.DevicesAvailableForPositioning)
            {
                ErrorMessage = string.Format(Resx.AppResources.NoPositionFoundForUnitMessage, ItemType.ToLowerInvariant());
            }
            else
            {
                ErrorMessage = string.Format(Resx.AppResources.NotRegisteredWithLocationDevice, ItemType);
            }

            UpdateIndoorPosition(response.IndoorPositions);
            return response.NewTrackingPositionAvailableIn;
        }

        private void UpdateIndoorPosition(List<IndoorPosition> indoorPositions)
        {
            // A null list from the server becomes an empty collection, so this path never sets
            // IndoorPositions to null. The collection is built before dispatching, so only the
            // assignment and toast run on the main thread.
            var positions = new ObservableCollection<IndoorPositionViewModel>(indoorPositions?.Select(ip => new IndoorPositionViewModel(ip)) ?? Enumerable.Empty<IndoorPositionViewModel>());
            // The collection and the toast are marshalled to the main thread because this runs after
            // ConfigureAwait(false).
            Device.BeginInvokeOnMainThread(() =>
            {
                IndoorPositions = positions;
                Dialogs.Toast(Resx.AppResources.PositionUpdated);
            });
        }

        public override void Start()
        {
            base.Start();
        }

        public override void Stop()
        {
            base.Stop();
        }

        /// <summary>
        /// Read from SecureStorageHelper on every get; no change notification is raised for it
        /// here.
        /// </summary>
        public bool ShowReportWrongPositionButton => SecureStorageHelper.IsReportWrongPositionPermissionGranted;

        public ICommand ReportWrongPositionCommand => new Command(async () =>
        {
            if (IsLoading)
                return;

            var unitMac = "";
            var lastKnownRoom = "";

            // Ordering by LastUpdatedUTC descending and taking First gives the newest entry. For
            // example, entries updated at 10:00 and 10:05 yield the 10:05 one. With no entries,
            // the zone id and room name stay empty strings.
            if (IndoorPositions.Count > 0)
            {
                var recentIndoorPosition = new ObservableCollection<IndoorPositionViewModel>(IndoorPositions.OrderByDescending(i => i.LastUpdatedUTC)).First();
                unitMac = recentIndoorPosition?.Location?.ZoneId.ToString();
                lastKnownRoom = recentIndoorPosition?.Location?.Name;
            }

            // The id falls back to an empty string when Model is null.
            var reportWrongPositionObject = new ReportWrongPositionObject(
                id: Model?.UserId.ToString() ?? "",
                triggerZoneId: unitMac,
                triggerZoneName: lastKnownRoom,
                triggerComponent: Component
            );

            await Navigation.PushAsync(new ReportWrongPosition(reportWrongPositionObject), true);

        });

    }
}
