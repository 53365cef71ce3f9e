/*
 * Provides two zone view models: ResidentsZoneDetailsViewModel for the detail page of one zone and
 * ResidentsZoneViewModel for a list row. The detail model starts loading in the background from
 * its constructor. It loads call options, the zone title and parent chain, and the presence state
 * that decides which of the present and leave-room buttons show. The present and leave commands
 * ask for confirmation, send the new presence through ChangeAlarmStatus and then reload the
 * details. Both steps use IsLoading as a guard. ChangeAlarmStatus clears it before the reload
 * starts, which lets the reload pass its check.
 */
using Veltelio;
using Veltelio.UnityWebService.Client;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public class ResidentsZoneDetailsViewModel : BaseViewModel
    {
        private SiteZoneDto model;
        public SiteZoneDto Model
        {
            get => model;
            private set
            {
                // Besides Model, change is raised for every property computed from it, so bound
                // residents text, list, column label and visibility refresh together.
                if (Object.Equals(model, value)) return;
                model = value;
                OnPropertyChanged(nameof(Residents));
                OnPropertyChanged(nameof(ResidentsList));
                OnPropertyChanged(nameof(IsResidentsListVisible));
                OnPropertyChanged(nameof(ResidentsColumn));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Residents named A and B give "A, B" here and "A" and "B" on separate lines in
        /// ResidentsList. A null Residents list gives an empty string in both.
        /// </summary>
        public string Residents => string.Join(", ", Model.Residents?.Select(r => r.Name) ?? new string[0]);
        public string ResidentsList => string.Join(Environment.NewLine, Model.Residents?.Select(r => r.Name) ?? new string[0]);

        private string denomination;
        public string Denomination
        {
            get => denomination;
            private set
            {
                // Uses an ordinal comparison. IsDenominationVisible is raised too, because it is
                // derived from this value.
                if (string.Equals(denomination, value, StringComparison.Ordinal))
                    return;

                denomination = value;
                OnPropertyChanged(nameof(IsDenominationVisible));
                OnPropertyChanged();
            }
        }

        private string placement;
        public string Placement
        {
            get => placement;
            private set
            {
                if (string.Equals(placement, value, StringComparison.Ordinal))
                    return;

                placement = value;
                OnPropertyChanged(nameof(IsPlacementVisible));
                OnPropertyChanged();
            }
        }

        public string ResidentsColumn
        {
            get
            {
                // The singular label is used only for exactly one resident; zero residents or a
                // null list get the plural label.
                if (Model.Residents?.Count == 1)
                    return Resx.AppResources.Resident;

                return Resx.AppResources.Residents;
            }
        }

        public bool IsResidentsListVisible => string.IsNullOrEmpty(ResidentsList) == false;
        public bool IsDenominationVisible => string.IsNullOrEmpty(Denomination) == false;
        public bool IsPlacementVisible => string.IsNullOrEmpty(Placement) == false;

        private bool isPresentButtonVisible;
        public bool IsPresentButtonVisible
        {
            get => isPresentButtonVisible;
            set
            {
                if (isPresentButtonVisible == value)
                    return;

                isPresentButtonVisible = value;
                OnPropertyChanged();
            }
        }

        private HealthcareAlarmOrAlert alarmOrAlert;
        public HealthcareAlarmOrAlert AlarmOrAlert
        {
            get => alarmOrAlert;
            set
            {
                if (Equals(alarmOrAlert, value))
                    return;

                alarmOrAlert = value;
                OnPropertyChanged();
            }
        }

        public HealthcareClient AppClient
        {
            get { return App.Client; }
        }

        private bool isLeaveRoomButtonVisible;
        public bool IsLeaveRoomButtonVisible
        {
            get => isLeaveRoomButtonVisible;
            set
            {
                if (isLeaveRoomButtonVisible == value)
                    return;

                isLeaveRoomButtonVisible = value;
                OnPropertyChanged();
            }
        }

        private bool isDeactivateAsOut;
        public bool IsDeactivateAsOut
        {
            get => isDeactivateAsOut;
            set
            {
                if (isDeactivateAsOut == value)
                    return;

                isDeactivateAsOut = value;
                OnPropertyChanged();
            }
        }

        public ResidentsZoneDetailsViewModel(SiteZoneDto zone)
        {
            // Model is set before the background load starts, because GetDetailsAsync reads
            // Model.ZoneId. Task.Run is not awaited, so the constructor returns at once.
            Model = zone;
            Task.Run(() => GetDetailsAsync());
            App.EventId = null;
        }

        public Command CallCommand => new Command(async () =>
        {
            await ShowCallOptions(CallCategory.TwoWaySpeech, default);
        });

        private async Task GetDetailsAsync()
        {
            // A call made while another load or a status change holds IsLoading returns
            // immediately and does nothing.
            if (IsLoading)
                return;

            IsLoading = true;

            using (var webClient = AppClient.GetWebClient())
            {
                // Call options are fetched before the try block, so an exception here is not
                // caught by the catch below.
                await GetCallOptionsAsync(webClient, Model.ZoneId).ConfigureAwait(false);

                try
                {
                    // The second argument picks which part of the zone details the server returns.
                    // Parents and state are fetched in two separate requests.
                    var zoneParentsResponse = await webClient.AppZonesClient.GetZoneDetailsAsync(Model.ZoneId, "parents", CancellationTokenSource.Token).ConfigureAwait(false);

                    Denomination = zoneParentsResponse?.Title;
                    // Takes the first two parents and reverses them. For parents P1, P2 and P3 in
                    // response order, the result is "P2 > P1".
                    Placement = string.Join(" > ", zoneParentsResponse.Parents?.Take(2)?.Reverse()?.Select(z => z.Name) ?? new string[0]);

                    var responseState = await webClient.AppZonesClient.GetZoneDetailsAsync(Model.ZoneId, "state", CancellationTokenSource.Token).ConfigureAwait(false);
                    // Present sets leave-room visible; not present but settable sets present
                    // visible. When presence cannot be set or no state is returned, both buttons
                    // are hidden.
                    if (responseState.State != null)
                    {
                        if (responseState.State.CanSetPresent)
                        {
                            if (responseState.State.Present == true)
                            {
                                this.IsPresentButtonVisible = false;
                                this.IsLeaveRoomButtonVisible = true;
                            }
                            else
                            {
                                this.IsPresentButtonVisible = true;
                                this.IsLeaveRoomButtonVisible = false;
                            }
                        }
                        else
                        {
                            this.IsPresentButtonVisible = false;
                            this.IsLeaveRoomButtonVisible = false;
                        }
                    }
                    else
                    {
                        this.IsPresentButtonVisible = false;
                        this.IsLeaveRoomButtonVisible = false;
                    }
                }
                catch (Exception)
                { }
            }
            IsLoading = false;
        }

        public ICommand PresentStatusCommand => new Command(async () =>
        {
            var isConfirmed = await DisplayYesNoMessageAsync(
                title: string.Format(Resx.AppResources.PresentMarking, Model.Name),
                message: string.Format(Resx.AppResources.ConfirmPresentInTheRoom, Model.Name),
                affirmationText: Resx.AppResources.YesPresentMark,
                negationText: Resx.AppResources.NoCancel);

            if (isConfirmed)
            {
                // ChangeAlarmStatus has cleared IsLoading by the time it returns, so this reload
                // passes its guard and refreshes the buttons. The reload runs whether or not the
                // update succeeded.
                await ChangeAlarmStatus(AlarmStateCodes.Present, true);
                await GetDetailsAsync();
            }
        });

        public ICommand CanSetPresentStatusCommand => new Command(async () =>
        {
            var isConfirmed = await DisplayYesNoMessageAsync(
                title: string.Format(Resx.AppResources.Out, Model.Name),
                message: string.Format(Resx.AppResources.ConfirmLeaveTheRoom, Model.Name),
                affirmationText: Resx.AppResources.YesLeaveRoom,
                negationText: Resx.AppResources.NoCancel);

            if (isConfirmed)
            {
                // Same flow as the present command, but it sends false to mark the zone as left.
                await ChangeAlarmStatus(AlarmStateCodes.Present, false);
                await GetDetailsAsync();
            }
        });

        private async Task<bool> ChangeAlarmStatus(AlarmStateCodes alarmStateCodes, bool IsPresentStatus)
        {
            // Returns false without calling the server when there is no client or another
            // operation holds IsLoading.
            if (AppClient == null || IsLoading == true)
                return false;

            IsLoading = true;
            // The wait dialog is disposed after the try/catch, so it closes whether the update
            // succeeds or fails.
            var waitDialog = UIUtils.GetDialog(Resx.AppResources.WaitMessage);
            var result = false;
            var zoneId = Model.ZoneId;
            try
            {
                await AppClient.UpdatePresentState(zoneId, IsPresentStatus);
                result = true;
            }
            catch (Exception exception)
            {
                // Only the Deactivated code gets the deactivate-failure text. Any other code,
                // including Present passed by both commands here, shows the exception message.
                if (alarmStateCodes == AlarmStateCodes.Deactivated)
                    DisplayMessage(Resx.AppResources.DeactivateFailed, string.Format(Resx.AppResources.ResetEventFailed, "", ""));
                else
                    DisplayMessage(Resx.AppResources.Fail, exception.Message);
            }
            waitDialog?.Dispose();
            IsLoading = false;
            return result;
        }
    }

    /// <summary>
    /// Row view model for one zone in the residents list, exposing the zone's resident names and
    /// record ids as joined text.
    /// </summary>
    public class ResidentsZoneViewModel : ObservableObject
    {
        private SiteZoneDto model;
        public SiteZoneDto Model
        {
            get => model;
            private set
            {
                if (Object.Equals(model, value)) return;
                model = value;
                OnPropertyChanged(nameof(Residents));
                OnPropertyChanged(nameof(EpjId));
                OnPropertyChanged(nameof(Model));
            }
        }

        /// <summary>
        /// Null names become empty strings, so a row with a named and an unnamed resident reads "A,
        /// ".
        /// </summary>
        public string Residents => string.Join(", ", Model.Residents?.Select(r => r.Name ?? "") ?? new string[0]);
        /// <summary>
        /// Missing record info gives an empty entry. Two residents where only the second has id X
        /// produce " X".
        /// </summary>
        public string EpjId => string.Join(" ", Model.Residents?.Select(r => r.EpjInfo?.EpjId ?? "") ?? new string[0]);

        public ResidentsZoneViewModel(SiteZoneDto zone)
        {
            Model = zone;
        }
    }
}
